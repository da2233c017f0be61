using System;
using System.Collections.Generic;

namespace Legacy.Wellezo.Dravalin.GuildsModelV2
{
	/// <summary>A club's members as the guilds service answers them: each player's role, joining time and summary.</summary>
	public class GuildMembersDataModel : ILoadJson
	{
		public class Member
		{
			public string PlayerId;
			public string Role;
			public long JoinDate;

			/// <summary>The member's summary: their matchmaking values by key.</summary>
			public Dictionary<string, object> Summary;
		}

		public List<Member> Members = new List<Member>();

		public bool LoadJson(object json)
		{
			var list = json as List<object>;
			if (list == null)
			{
				return false;
			}
			Members.Clear();
			foreach (object entry in list)
			{
				var dict = entry as Dictionary<string, object>;
				if (dict == null)
				{
					return false;
				}
				Members.Add(new Member { PlayerId = dict.GetOrDefault("playerId", string.Empty), Role = dict.GetOrDefault("role", "MEMBER"), JoinDate = Convert.ToInt64(dict.GetOrDefault<object>("joinDate", 0)),
					Summary = dict.GetOrDefault<object>("summary", null) as Dictionary<string, object> ?? new Dictionary<string, object>() });
			}
			return true;
		}
	}
}
