namespace Legacy.Wellezo.Dravalin.GuildsModelV2
{
	/// <summary>The guilds service's answer to a club's creation: the new club.</summary>
	public class GuildCreateResponseDataModel : ILoadJson
	{
		public GuildDataModel Guild;

		public bool LoadJson(object json)
		{
			return DataModelHelpers.LoadJsonOrDefault(json, out Guild);
		}
	}
}
