namespace Legacy.Wellezo.Dravalin.GuildsModelV2
{
	/// <summary>Whether anyone may join a club (OPEN) or a leader accepts each request (CLOSED).</summary>
	public enum GuildInviteStatus
	{
		OPEN = 0,
		CLOSED = 1,
	}
}
