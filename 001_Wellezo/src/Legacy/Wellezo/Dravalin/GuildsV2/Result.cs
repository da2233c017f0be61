namespace Legacy.Wellezo.Dravalin.GuildsV2
{
	/// <summary>How a guilds service call ended: answered with success, answered with a failure, or not answered.</summary>
	public enum Result
	{
		Success,
		MethodFail,
		NetworkFail,
	}
}
