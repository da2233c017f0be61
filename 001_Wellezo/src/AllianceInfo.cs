using System;
using System.Collections.Generic;
using GameServerStandIn;

/// <summary>
/// A club (guild) as the social views show it, looked up on the game server by id. The answers are
/// kept, so the views' repeated reads ask the server once per club.
/// </summary>
public class AllianceInfo
{
	private static readonly Dictionary<string, AllianceInfo> s_cache = new Dictionary<string, AllianceInfo>();
	private static GameServer s_cachedFrom;

	/// <summary>The sprite of the club's flag.</summary>
	public string BannerIcon { get; private set; }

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
		if (id != null && !s_cache.TryGetValue(id, out info) && server != null && NetStatus.IsOnline())
		{
			Club club = server.Social.FindClub(id);
			if (club != null)
			{
				s_cache[id] = info = new AllianceInfo { BannerIcon = club.Banner };
			}
		}
		callback?.Invoke(info);
	}
}
