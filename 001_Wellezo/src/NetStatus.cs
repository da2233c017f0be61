using System;
using GameServerStandIn;

/// <summary>
/// The connection to the game's server and the server's clock. Until a server is connected the
/// server time is unknown (-1).
/// </summary>
public static class NetStatus
{
	/// <summary>
	/// Grace period, in seconds, that server-timed offers allow around their start time.
	/// </summary>
	public const long ServerTimeThreshold = 60;

	static GameServer s_server;

	/// <summary>Raised with the new state when the connection goes up or down.</summary>
	public static event Action<bool> ConnectionEvent;

	/// <summary>Raised after every change of the connection.</summary>
	public static event Action ConnectionUpdated;

	public static long ServerTime
	{
		get { return s_server == null ? -1 : s_server.Now; }
	}

	public static bool IsOnline()
	{
		return s_server != null && s_server.Online;
	}

	/// <summary>
	/// The time that a feature's server-side rules go by: the server's when it is known, else the
	/// device's.
	/// </summary>
	public static long GetServerAuthoritativeTime(string feature)
	{
		return ServerTime == -1 ? SVTime.CurrentUnix() : ServerTime;
	}

	/// <summary>Uses the server from now on and goes online with it.</summary>
	public static void Connect(GameServer server)
	{
		if (s_server != null)
		{
			s_server.ConnectionChanged -= OnConnectionChanged;
		}
		s_server = server;
		server.ConnectionChanged += OnConnectionChanged;
		if (server.Online)
		{
			OnConnectionChanged(true);
		}
		else
		{
			server.Online = true;
		}
	}

	static void OnConnectionChanged(bool online)
	{
		ConnectionEvent?.Invoke(online);
		ConnectionUpdated?.Invoke();
	}
}
