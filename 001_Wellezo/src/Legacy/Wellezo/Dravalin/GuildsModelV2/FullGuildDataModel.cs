using System.Collections.Generic;

namespace Legacy.Wellezo.Dravalin.GuildsModelV2
{
	/// <summary>A club with its members, as the guilds and finder services answer a search.</summary>
	public class FullGuildDataModel : ILoadJson
	{
		public GuildDataModel Guild;
		public GuildMembersDataModel Members;

		/// <summary>Reads {"guild": …, "members": […]}.</summary>
		public bool LoadJson(object json)
		{
			var dict = json as Dictionary<string, object>;
			return dict != null && DataModelHelpers.LoadJsonOrDefault(dict.GetOrDefault<object>("guild", null), out Guild)
				&& DataModelHelpers.LoadJsonOrDefault(dict.GetOrDefault<object>("members", null), out Members);
		}
	}
}
