using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using Legacy.Wellezo.Dravalin.GuildsModelV2;
using Legacy.Wellezo.Dravalin.GuildsV2;

/// <summary>
/// A club (guild) as the club views show it: its details and members as the guilds service last
/// answered them, and the requests its members make of the service (refresh, leave, edit, promote,
/// demote, kick, create).
/// </summary>
public class AllianceInfo
{
	private static readonly Dictionary<string, AllianceInfo> s_cache = new Dictionary<string, AllianceInfo>();
	private static GameServer s_cachedFrom;

	private GuildDataModel _guild;

	public AllianceInfo(GuildDataModel guild)
	{
		_guild = guild;
		Members = new List<AllianceMemberInfo>();
	}

	public AllianceInfo(FullGuildDataModel full) : this(full.Guild)
	{
		SetMembers(full.Members);
	}

	public string Id { get { return _guild.GuildId; } }
	public string Name { get { return _guild.Name; } }
	public string Description { get { return _guild.Description; } }

	/// <summary>The sprite of the club's flag.</summary>
	public string BannerIcon { get { return _guild.BannerIcon; } }

	/// <summary>The locale the club chats in.</summary>
	public string Language { get { return _guild.Language; } }
	/// <summary>When the player joined the club: 0 when the player is not a member.</summary>
	public long LocalPlayerJoinDate { get { return LocalPlayer == null ? 0 : LocalPlayer.JoinDate; } }
	public long LevelRequirement { get { return _guild.LevelRequirement; } }
	public GuildInviteStatus InviteStatus { get { return _guild.InviteStatus; } }
	public int MemberCount { get { return _guild.MemberCount; } }

	/// <summary>The club's stats as the service keeps them.</summary>
	public long Achievements { get { return _guild.Achievements; } }
	public long GiftsSent { get { return _guild.GiftsSent; } }
	public long KnightsDonated { get { return _guild.KnightsDonated; } }

	/// <summary>The club's points of last week.</summary>
	public long WcpPrevPts { get { return _guild.WcpPrevPts; } }

	/// <summary>The id of the cruise league the club sails in; empty for none.</summary>
	public string CruiseLeague { get { return _guild.CruiseLeague; } }

	/// <summary>Whether the club was newly founded.</summary>
	public bool isNew { get { return _guild.IsNew; } }

	/// <summary>The members who are the player's friends.</summary>
	public List<AllianceMemberInfo> MembersThatAreBeachBuddies
	{
		get { return Members.Where(m => SocialManager.Instance.GetFriendByPID(m.Id) != null).ToList(); }
	}

	public GuildDataModel GetGuildDataModel()
	{
		return _guild;
	}

	/// <summary>The medians of the members' matchmaking buckets, as the club last stored them.</summary>
	public int medianMADBucket { get { return _guild.MedianMemberMADBucket; } }
	public int medianLoginsBucket { get { return _guild.MedianMemberLoginBucket; } }
	public int medianLevelBucket { get { return _guild.MedianMemberLevelBucket; } }

	/// <summary>When the club's medians were last stored, in server seconds; 0 for never.</summary>
	public long lastPlayerValueUpdate { get { return _guild.LastPlayerValueUpdate; } }

	/// <summary>The medians of the buckets the members stored in their summaries.</summary>
	public int MedianMemberMADBucket()
	{
		return MedianMemberBucket(MatchmakingHelper.Buckets.getMADBucketKey);
	}

	public int MedianMemberLoginBucket()
	{
		return MedianMemberBucket(MatchmakingHelper.Buckets.getLoginsBucketKey);
	}

	public int MedianMemberLevelBucket()
	{
		return MedianMemberBucket(MatchmakingHelper.Buckets.getLevelBucketKey);
	}

	/// <summary>The (lower) median of the members' buckets of the key; -1 when none stored one.</summary>
	private int MedianMemberBucket(string key)
	{
		List<int> buckets = Members.Select(m => m.GetBucket(key)).Where(b => b.HasValue).Select(b => b.Value).OrderBy(b => b).ToList();
		return buckets.Count == 0 ? -1 : buckets[(buckets.Count - 1) / 2];
	}

	/// <summary>The members' stars together.</summary>
	public long Stars { get { return Members.Sum(m => m.Stars); } }

	/// <summary>The id of the club's chat conversation.</summary>
	public string ChatConversationId { get { return Id + "_" + AllianceChatConversationType.Chat.ToString().ToLowerInvariant(); } }

	/// <summary>Fetches the members' game data (names, levels), tells each member, then calls back.</summary>
	public void RefreshMemberSummaryBlobs(Action callback)
	{
		List<AllianceMemberInfo> members = Members;
		SocialManager.Instance.GetGameDataForFriends(members.Select(m => m.Id).ToList(), delegate
		{
			members.ForEach(m => m.NotifyFriendInfoChanged());
			callback?.Invoke();
		}, callback, true);
	}

	/// <summary>The members, as the last refresh of them answered.</summary>
	public List<AllianceMemberInfo> Members { get; private set; }

	public AllianceMemberInfo GetMemberByPid(string playerId)
	{
		return Members.FirstOrDefault(m => m.Id == playerId);
	}

	/// <summary>This player as a member of the club, or null.</summary>
	public AllianceMemberInfo LocalPlayer
	{
		get { return GetMemberByPid(SVGameManager.PlayerIDString); }
	}

	public bool LocalPlayerIsLeader
	{
		get { return LocalPlayer != null && LocalPlayer.IsLeader; }
	}

	public bool LocalPlayerIsModerator
	{
		get { return LocalPlayer != null && LocalPlayer.IsModerator; }
	}

	/// <summary>Takes the club's details and members as the service answered them.</summary>
	public void Update(FullGuildDataModel full)
	{
		_guild = full.Guild;
		SetMembers(full.Members);
	}

	/// <summary>Reads the club's details and members again from the service.</summary>
	public void Refresh(AllianceResultCallback callback)
	{
		GuildsService.Get(Id, delegate (CallbackArgs<FullGuildDataModel> result)
		{
			if (result.Result == Result.Success)
			{
				Update(result.ResponseContainer.Data);
			}
			callback?.Invoke(result);
		});
	}

	public void RefreshMembers(AllianceResultCallback callback)
	{
		Refresh(callback);
	}

	/// <summary>The players who asked to join the club, as the last refresh of them answered.</summary>
	public List<string> Requesters { get; private set; }

	/// <summary>Reads again who asked to join; with onlyNew, only those not known before are kept.</summary>
	public void RefreshRequesters(AllianceResultCallback callback, bool onlyNew)
	{
		GuildsService.GetRequesters(Id, delegate (CallbackArgs result, List<string> requesters)
		{
			if (result.Result == Result.Success)
			{
				Requesters = onlyNew && Requesters != null ? requesters.Except(Requesters).ToList() : requesters;
			}
			callback?.Invoke(result);
		});
	}

	/// <summary>This player leaves the club; on success the manager's current club is gone.</summary>
	public void Leave(AllianceResultCallback callback)
	{
		GuildsService.Leave(Id, delegate (CallbackArgs result)
		{
			if (result.Result == Result.Success)
			{
				AllianceManager.SetCurrentAlliance(null, false);
			}
			callback?.Invoke(result);
		});
	}

	public void EditDetails(string description, string flagSprite, int minLevel, string locale, bool isOpen, AllianceResultCallback callback)
	{
		GuildsService.Edit(Id, description, flagSprite, minLevel, locale, !isOpen, delegate (CallbackArgs result)
		{
			if (result.Result == Result.Success)
			{
				Refresh(callback);
				return;
			}
			callback?.Invoke(result);
		});
	}

	public void PromoteMemberToLeader(string playerId, AllianceResultCallback callback)
	{
		SetRole(playerId, AllianceMemberInfo.RoleLeader, callback);
	}

	public void PromoteMemberToModerator(string playerId, AllianceResultCallback callback)
	{
		SetRole(playerId, AllianceMemberInfo.RoleModerator, callback);
	}

	public void DemoteMemberToModerator(string playerId, AllianceResultCallback callback)
	{
		SetRole(playerId, AllianceMemberInfo.RoleModerator, callback);
	}

	public void DemoteMemberToMember(string playerId, AllianceResultCallback callback)
	{
		SetRole(playerId, "MEMBER", callback);
	}

	public void KickMember(string playerId, string playerName, AllianceResultCallback callback)
	{
		SetRole(playerId, null, callback);
	}

	private void SetRole(string playerId, string role, AllianceResultCallback callback)
	{
		GuildsService.SetRole(Id, playerId, role, delegate (CallbackArgs result)
		{
			if (result.Result == Result.Success)
			{
				Refresh(null);
			}
			callback?.Invoke(result);
		});
	}

	private void SetMembers(GuildMembersDataModel members)
	{
		Members = members.Members.Select(m => new AllianceMemberInfo(Id, m)).ToList();
	}

	/// <summary>Creates a club led by this player.</summary>
	public static void Create(string name, string description, string flagSprite, int minLevel, string locale, bool isPrivate, Action<CallbackArgs<GuildCreateResponseDataModel>> callback)
	{
		GuildsService.Create(name, description, flagSprite, minLevel, locale, isPrivate, callback);
	}

	/// <summary>
	/// Gives the club's info to the callback, from the kept answers or else from the server; null
	/// when the server can't be reached or knows no such club.
	/// </summary>
	public static void GetInfoFromServerCached(string id, Action<AllianceInfo> callback)
	{
		GameServer server = SVGameManager.Instance != null ? SVGameManager.Instance.Server : null;
		if (server != s_cachedFrom)
		{
			s_cache.Clear();
			s_cachedFrom = server;
		}
		AllianceInfo info = null;
		if (id != null && !s_cache.TryGetValue(id, out info))
		{
			GuildsService.Get(id, delegate (CallbackArgs<FullGuildDataModel> result)
			{
				if (result.Result == Result.Success)
				{
					s_cache[id] = info = new AllianceInfo(result.ResponseContainer.Data);
				}
			});
		}
		callback?.Invoke(info);
	}
}
