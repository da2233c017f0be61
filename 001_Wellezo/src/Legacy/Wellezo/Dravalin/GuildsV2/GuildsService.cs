using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using Legacy.Wellezo.Dravalin.GuildsModelV2;

namespace Legacy.Wellezo.Dravalin.GuildsV2
{
	/// <summary>
	/// The client of the maker's guilds service, for this player: each call answers through its
	/// callback with the service's code and the clubs it answered, read from their JSON. Offline, a
	/// call answers a network failure.
	/// </summary>
	public static class GuildsService
	{
		private static GameServerStandIn.Guilds Service()
		{
			return NetStatus.IsOnline() && SVGameManager.Instance != null ? SVGameManager.Instance.Server.Guilds : null;
		}

		private static string PlayerId
		{
			get { return SVGameManager.PlayerIDString; }
		}

		/// <summary>Creates a club led by this player.</summary>
		public static void Create(string name, string description, string banner, int levelRequirement, string language, bool closed, Action<CallbackArgs<GuildCreateResponseDataModel>> callback)
		{
			GameServerStandIn.Guilds guilds = Service();
			var club = new Club { Name = name, Description = description, Banner = banner, LevelRequirement = levelRequirement, Language = language, Closed = closed };
			string code = guilds == null ? null : guilds.Create(PlayerId, club);
			callback(new CallbackArgs<GuildCreateResponseDataModel>(code, code == "SUCCESS" ? GameServerStandIn.Guilds.GuildJson(club) : null, code == "INVALID_NAME" ? "name cannot be null or taken" : null));
		}

		/// <summary>The club (with its members) that this player is in; NOT_A_MEMBER when none.</summary>
		public static void GetMine(Action<CallbackArgs<FullGuildDataModel>> callback)
		{
			GameServerStandIn.Guilds guilds = Service();
			Club club = guilds == null ? null : guilds.ClubOf(PlayerId);
			callback(new CallbackArgs<FullGuildDataModel>(guilds == null ? null : club == null ? "NOT_A_MEMBER" : "SUCCESS", club == null ? null : FullJson(club)));
		}

		/// <summary>A club with its members.</summary>
		public static void Get(string guildId, Action<CallbackArgs<FullGuildDataModel>> callback)
		{
			GameServerStandIn.Guilds guilds = Service();
			Club club = guilds == null ? null : SVGameManager.Instance.Server.Social.FindClub(guildId);
			callback(new CallbackArgs<FullGuildDataModel>(guilds == null ? null : club == null ? "GUILD_NOT_FOUND" : "SUCCESS", club == null ? null : FullJson(club)));
		}

		/// <summary>Clubs that have members and pass the filter, from offset, at most limit of them.</summary>
		public static void Search(Func<FullGuildDataModel, bool> filter, int offset, int limit, Action<CallbackArgs, List<FullGuildDataModel>> callback)
		{
			GameServerStandIn.Guilds guilds = Service();
			List<FullGuildDataModel> found = null;
			if (guilds != null)
			{
				found = SVGameManager.Instance.Server.Social.Clubs.Where(c => c.Roles.Count > 0).OrderBy(c => c.Id)
					.Select(c => new CallbackArgs<FullGuildDataModel>("SUCCESS", FullJson(c)).ResponseContainer.Data)
					.Where(g => filter == null || filter(g)).Skip(offset).Take(limit).ToList();
			}
			callback(new CallbackArgs(guilds == null ? null : "SUCCESS"), found);
		}

		/// <summary>Joins the club, or asks to; answers the club's members.</summary>
		public static void Join(string guildId, int level, Action<CallbackArgs<GuildMembersDataModel>> callback)
		{
			GameServerStandIn.Guilds guilds = Service();
			string code = guilds == null ? null : guilds.Join(PlayerId, guildId, level);
			Club club = guilds == null ? null : SVGameManager.Instance.Server.Social.FindClub(guildId);
			callback(new CallbackArgs<GuildMembersDataModel>(code, club == null ? null : GameServerStandIn.Guilds.MembersJson(club)));
		}

		public static void Leave(string guildId, Action<CallbackArgs> callback)
		{
			GameServerStandIn.Guilds guilds = Service();
			callback(new CallbackArgs(guilds == null ? null : guilds.Leave(PlayerId, guildId)));
		}

		/// <summary>Sets a member's role (LEADER, MODERATOR, MEMBER), or removes the member with a null role.</summary>
		public static void SetRole(string guildId, string memberId, string role, Action<CallbackArgs> callback)
		{
			GameServerStandIn.Guilds guilds = Service();
			callback(new CallbackArgs(guilds == null ? null : guilds.SetRole(PlayerId, guildId, memberId, role)));
		}

		/// <summary>
		/// Stores this member's summary, or the club's medians of its members' buckets (either may be
		/// null); answers the club.
		/// </summary>
		public static void SetMemberValues(string guildId, Dictionary<string, object> summary, int[] medianBuckets, Action<CallbackArgs<GuildDataModel>> callback)
		{
			GameServerStandIn.Guilds guilds = Service();
			string code = guilds == null ? null : guilds.SetMemberValues(PlayerId, guildId, summary, medianBuckets);
			callback(new CallbackArgs<GuildDataModel>(code, code == "SUCCESS" ? GameServerStandIn.Guilds.GuildJson(SVGameManager.Instance.Server.Social.FindClub(guildId)) : null));
		}

		public static void Edit(string guildId, string description, string banner, int levelRequirement, string language, bool closed, Action<CallbackArgs> callback)
		{
			GameServerStandIn.Guilds guilds = Service();
			callback(new CallbackArgs(guilds == null ? null : guilds.Edit(PlayerId, guildId, description, banner, levelRequirement, language, closed)));
		}

		/// <summary>The players who asked to join the club; its leader and moderators may see them.</summary>
		public static void GetRequesters(string guildId, Action<CallbackArgs, List<string>> callback)
		{
			GameServerStandIn.Guilds guilds = Service();
			List<string> requesters = null;
			callback(new CallbackArgs(guilds == null ? null : guilds.Requesters(PlayerId, guildId, out requesters)), requesters);
		}

		private static Dictionary<string, object> FullJson(Club club)
		{
			return new Dictionary<string, object> { { "guild", GameServerStandIn.Guilds.GuildJson(club) }, { "members", GameServerStandIn.Guilds.MembersJson(club) } };
		}
	}
}
