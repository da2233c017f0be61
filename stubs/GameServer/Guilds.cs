// Stand-in for the maker's guilds service (clubs): the service is not rebuilt. It keeps the clubs
// players create (in the social graph, where other players look them up), their members and roles,
// join requests and invites, and answers each request with the service's result code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	public class Guilds
	{
		public const int MaxMembers = 30;
		/// <summary>A club founded within this many seconds (a week) is new.</summary>
		public const long NewForSeconds = 7 * 24 * 3600;
		readonly GameServer _server;
		readonly Dictionary<string, HashSet<string>> _invites = new Dictionary<string, HashSet<string>>();
		int _created;

		public Guilds(GameServer server)
		{
			_server = server;
		}

		/// <summary>The club the player is a member of, or null.</summary>
		public Club ClubOf(string playerId)
		{
			return _server.Social.Clubs.FirstOrDefault(c => c.Roles.ContainsKey(playerId));
		}

		/// <summary>Creates a club led by the player; answers SUCCESS, ALREADY_IN_GUILD or INVALID_NAME.</summary>
		public string Create(string playerId, Club club)
		{
			if (ClubOf(playerId) != null) return "ALREADY_IN_GUILD";
			if (string.IsNullOrEmpty(club.Name) || _server.Social.Clubs.Any(c => c.Name == club.Name)) return "INVALID_NAME";
			club.Id = "guild_" + ++_created;
			club.CreatedAt = _server.Now;
			_server.Social.SetClub(club);
			AddMember(club, playerId, "LEADER");
			return "SUCCESS";
		}

		/// <summary>
		/// The player joins an open club, or an invited one, or asks to join a closed one; answers the
		/// service's REQUEST_JOIN_* code, or GUILD_NOT_FOUND, ALREADY_IN_GUILD, GUILD_FULL or LEVEL_TOO_LOW.
		/// </summary>
		public string Join(string playerId, string clubId, int level)
		{
			Club club = _server.Social.FindClub(clubId);
			if (club == null) return "GUILD_NOT_FOUND";
			if (ClubOf(playerId) != null) return "ALREADY_IN_GUILD";
			if (club.Roles.Count >= MaxMembers) return "GUILD_FULL";
			if (Invites(playerId).Remove(clubId))
			{
				AddMember(club, playerId, "MEMBER");
				return "REQUEST_JOIN_INVITE_ACCEPTED";
			}
			if (level < club.LevelRequirement) return "LEVEL_TOO_LOW";
			if (club.Closed)
			{
				if (!club.Requesters.Contains(playerId)) club.Requesters.Add(playerId);
				return "REQUEST_JOIN_CLOSED_GUILD_SUCCEEDED";
			}
			AddMember(club, playerId, "MEMBER");
			return "REQUEST_JOIN_OPEN_GUILD_SUCCEEDED";
		}

		/// <summary>The player leaves the club; the longest member leads a club its leader leaves.</summary>
		public string Leave(string playerId, string clubId)
		{
			Club club = _server.Social.FindClub(clubId);
			if (club == null || !club.Roles.ContainsKey(playerId)) return "NOT_A_MEMBER";
			bool wasLeader = club.Roles[playerId] == "LEADER";
			club.Roles.Remove(playerId);
			club.JoinDates.Remove(playerId);
			SetProfileGuild(playerId, null);
			if (wasLeader && club.Roles.Count > 0) club.Roles[club.Roles.Keys.First()] = "LEADER";
			return "SUCCESS";
		}

		/// <summary>
		/// Sets a member's role (LEADER hands the lead over, MODERATOR or MEMBER) or, with a null role,
		/// removes the member; only a leader may, and not on themself: answers SUCCESS, NOT_A_MEMBER or PERMISSION_DENIED.
		/// </summary>
		public string SetRole(string playerId, string clubId, string memberId, string role)
		{
			Club club = _server.Social.FindClub(clubId);
			if (club == null || !club.Roles.ContainsKey(memberId)) return "NOT_A_MEMBER";
			if (!club.Roles.TryGetValue(playerId, out string own) || own != "LEADER" || memberId == playerId) return "PERMISSION_DENIED";
			if (role == null) return Leave(memberId, clubId);
			if (role == "LEADER") club.Roles[playerId] = "MODERATOR";
			club.Roles[memberId] = role;
			return "SUCCESS";
		}

		/// <summary>A leader or moderator changes the club's details; answers SUCCESS, NOT_A_MEMBER or PERMISSION_DENIED.</summary>
		public string Edit(string playerId, string clubId, string description, string banner, int levelRequirement, string language, bool closed)
		{
			Club club = _server.Social.FindClub(clubId);
			if (club == null || !club.Roles.TryGetValue(playerId, out string own)) return "NOT_A_MEMBER";
			if (own == "MEMBER") return "PERMISSION_DENIED";
			club.Description = description;
			club.Banner = banner;
			club.LevelRequirement = levelRequirement;
			club.Language = language;
			club.Closed = closed;
			return "SUCCESS";
		}

		/// <summary>A member stores their summary, or the club's medians of its members' buckets (stamped now).</summary>
		public string SetMemberValues(string playerId, string clubId, Dictionary<string, object> summary, int[] medianBuckets)
		{
			Club club = _server.Social.FindClub(clubId);
			if (club == null || !club.Roles.ContainsKey(playerId)) return "NOT_A_MEMBER";
			if (summary != null) club.Summaries[playerId] = summary;
			if (medianBuckets != null)
			{
				club.MedianBuckets = medianBuckets;
				club.LastPlayerValueUpdate = _server.Now;
			}
			return "SUCCESS";
		}

		/// <summary>A leader accepts a player's request to join the closed club.</summary>
		public string Accept(string playerId, string clubId, string requesterId)
		{
			Club club = _server.Social.FindClub(clubId);
			if (club == null || !club.Requesters.Remove(requesterId)) return "NOT_FOUND";
			if (!club.Roles.TryGetValue(playerId, out string own) || own == "MEMBER") return "PERMISSION_DENIED";
			if (ClubOf(requesterId) != null) return "ALREADY_IN_GUILD";
			AddMember(club, requesterId, "MEMBER");
			return "SUCCESS";
		}

		/// <summary>The players who asked to join the club, as its leader or a moderator sees them.</summary>
		public string Requesters(string playerId, string clubId, out List<string> requesters)
		{
			Club club = _server.Social.FindClub(clubId);
			requesters = null;
			if (club == null) return "GUILD_NOT_FOUND";
			if (!club.Roles.TryGetValue(playerId, out string own) || own == "MEMBER") return "PERMISSION_DENIED";
			requesters = club.Requesters.ToList();
			return "SUCCESS";
		}

		/// <summary>A member invites another player to the club; the invitee's invites conversation gets the invite.</summary>
		public string Invite(string playerId, string clubId, string inviteeId)
		{
			Club club = _server.Social.FindClub(clubId);
			if (club == null || !club.Roles.ContainsKey(playerId)) return "NOT_A_MEMBER";
			Invites(inviteeId).Add(clubId);
			_server.Chat.Post(playerId, "invites_" + inviteeId, new Dictionary<string, object> { { "type", "clubInvite" }, { "guildId", clubId } });
			return "SUCCESS";
		}

		/// <summary>The clubs that invited the player.</summary>
		public HashSet<string> Invites(string playerId)
		{
			if (!_invites.TryGetValue(playerId, out HashSet<string> set)) _invites[playerId] = set = new HashSet<string>();
			return set;
		}

		/// <summary>The club as the service sends it: its details, member count and medians.</summary>
		public static Dictionary<string, object> GuildJson(Club club)
		{
			return new Dictionary<string, object>
			{
				{ "guildId", club.Id }, { "name", club.Name }, { "description", club.Description }, { "bannerIcon", club.Banner },
				{ "language", club.Language }, { "levelRequirement", club.LevelRequirement }, { "inviteStatus", club.Closed ? "CLOSED" : "OPEN" },
				{ "memberCount", club.Roles.Count }, { "medianMadBucket", club.MedianBuckets[0] }, { "medianLoginBucket", club.MedianBuckets[1] },
				{ "medianLevelBucket", club.MedianBuckets[2] }, { "lastPlayerValueUpdate", club.LastPlayerValueUpdate },
				{ "achievements", club.Achievements }, { "giftsSent", club.GiftsSent }, { "knightsDonated", club.KnightsDonated }, { "wcpPrevPts", club.WcpPrevPts },
				{ "cruiseLeague", club.CruiseLeague }, { "isNew", club.CreatedAt > 0 && DateTimeOffset.UtcNow.ToUnixTimeSeconds() - club.CreatedAt < NewForSeconds }
			};
		}

		/// <summary>The club's members as the service sends them: each one's id, role, joining time and summary.</summary>
		public static List<object> MembersJson(Club club)
		{
			return club.Roles.Select(r => (object)new Dictionary<string, object>
			{
				{ "playerId", r.Key }, { "role", r.Value }, { "joinDate", club.JoinDates[r.Key] }, { "summary", club.Summaries.TryGetValue(r.Key, out var summary) ? summary : null }
			}).ToList();
		}

		void AddMember(Club club, string playerId, string role)
		{
			club.Roles[playerId] = role;
			club.JoinDates[playerId] = _server.Now;
			foreach (Club other in _server.Social.Clubs) other.Requesters.Remove(playerId);
			SetProfileGuild(playerId, club.Id);
		}

		/// <summary>Other players see the player's club in their public data.</summary>
		void SetProfileGuild(string playerId, string clubId)
		{
			PlayerProfile profile = _server.Social.Find(playerId);
			if (profile != null) profile.GuildId = clubId;
		}
	}
}
