// Stand-in for the game's server connection: the server is not rebuilt. It keeps the connection
// state and the server's clock (this machine's clock plus an offset that a test may set), and
// tells its listener when the connection goes up or down.
using System;

namespace GameServerStandIn
{
	public class GameServer
	{
		bool _online;

		/// <summary>Seconds the server's clock runs ahead of this machine's.</summary>
		public long TimeOffsetSeconds { get; set; }

		public long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds() + TimeOffsetSeconds; } }

		public event Action<bool> ConnectionChanged;

		public bool Online
		{
			get { return _online; }
			set
			{
				if (_online == value) return;
				_online = value;
				ConnectionChanged?.Invoke(value);
			}
		}
	}
}
