namespace Legacy.Wellezo.Dravalin.GuildsModelV2
{
	/// <summary>The codes the guilds and finder services answer with.</summary>
	public enum ResultCode
	{
		UNKNOWN,
		OFFLINE,
		SUCCESS,
		REQUEST_JOIN_OPEN_GUILD_SUCCEEDED,
		REQUEST_JOIN_CLOSED_GUILD_SUCCEEDED,
		REQUEST_JOIN_INVITE_ACCEPTED,
		ALREADY_IN_GUILD,
		INVALID_NAME,
		GUILD_NOT_FOUND,
		GUILD_FULL,
		LEVEL_TOO_LOW,
		NOT_A_MEMBER,
		PERMISSION_DENIED,
		NOT_FOUND,
	}
}
