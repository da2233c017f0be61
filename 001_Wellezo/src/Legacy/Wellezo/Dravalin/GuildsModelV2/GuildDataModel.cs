using System;
using System.Collections.Generic;

namespace Legacy.Wellezo.Dravalin.GuildsModelV2
{
	/// <summary>A club as the guilds service answers it: its details, member count and the medians of its members' values.</summary>
	public class GuildDataModel : ILoadJson
	{
		public string GuildId;
		public string Name;
		public string Description;
		public string BannerIcon;
		public string Language;
		public long LevelRequirement;
		public GuildInviteStatus InviteStatus;
		public int MemberCount;
		public int MedianMemberMADBucket;
		public int MedianMemberLoginBucket;
		public int MedianMemberLevelBucket;
		public long LastPlayerValueUpdate;

		public bool LoadJson(object json)
		{
			var dict = json as Dictionary<string, object>;
			if (dict == null || !dict.ContainsKey("guildId"))
			{
				return false;
			}
			GuildId = dict.GetOrDefault("guildId", string.Empty);
			Name = dict.GetOrDefault("name", string.Empty);
			Description = dict.GetOrDefault("description", string.Empty);
			BannerIcon = dict.GetOrDefault("bannerIcon", string.Empty);
			Language = dict.GetOrDefault("language", string.Empty);
			LevelRequirement = Convert.ToInt64(dict.GetOrDefault<object>("levelRequirement", 0));
			InviteStatus = dict.GetOrDefault("inviteStatus", "OPEN") == "CLOSED" ? GuildInviteStatus.CLOSED : GuildInviteStatus.OPEN;
			MemberCount = Convert.ToInt32(dict.GetOrDefault<object>("memberCount", 0));
			MedianMemberMADBucket = Convert.ToInt32(dict.GetOrDefault<object>("medianMadBucket", 0));
			MedianMemberLoginBucket = Convert.ToInt32(dict.GetOrDefault<object>("medianLoginBucket", 0));
			MedianMemberLevelBucket = Convert.ToInt32(dict.GetOrDefault<object>("medianLevelBucket", 0));
			LastPlayerValueUpdate = Convert.ToInt64(dict.GetOrDefault<object>("lastPlayerValueUpdate", 0));
			return true;
		}
	}
}
