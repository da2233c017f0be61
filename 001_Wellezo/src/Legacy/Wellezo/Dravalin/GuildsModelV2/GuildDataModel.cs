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
		/// <summary>The club's stats as the service keeps them: achievements earned, gifts sent, helpers donated, last week's points.</summary>
		public long Achievements;
		public long GiftsSent;
		public long KnightsDonated;
		public long WcpPrevPts;
		/// <summary>The cruise league the club sails in; empty for none.</summary>
		public string CruiseLeague;
		/// <summary>Whether the service counts the club as newly founded.</summary>
		public bool IsNew;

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
			Achievements = Convert.ToInt64(dict.GetOrDefault<object>("achievements", 0));
			GiftsSent = Convert.ToInt64(dict.GetOrDefault<object>("giftsSent", 0));
			KnightsDonated = Convert.ToInt64(dict.GetOrDefault<object>("knightsDonated", 0));
			WcpPrevPts = Convert.ToInt64(dict.GetOrDefault<object>("wcpPrevPts", 0));
			CruiseLeague = dict.GetOrDefault("cruiseLeague", string.Empty);
			IsNew = Convert.ToBoolean(dict.GetOrDefault<object>("isNew", false));
			return true;
		}
	}
}
