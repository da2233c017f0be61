// Stand-in for the game's server connection: the server is not rebuilt. It keeps the connection
// state and the server's clock (this machine's clock plus an offset that a test may set), tells its
// listener when the connection goes up or down, holds the experiment assignments a test gives it,
// signs players in to the services with a token it keeps, and keeps what the game sends its services.
using System;
using System.Collections.Generic;

namespace GameServerStandIn
{
	public class GameServer
	{
		bool _online;

		/// <summary>
		/// The server of this process: the first client start makes it and later starts connect to
		/// it again, as a server outlives its clients. A test that wants a fresh server sets a new one.
		/// </summary>
		public static GameServer Current { get; set; }

		/// <summary>The tracking and logging services, which keep what the game sends them.</summary>
		public ServiceEndpoint Services { get; } = new ServiceEndpoint();

		/// <summary>The players, their friendships and their linked network accounts.</summary>
		public SocialGraph Social { get; } = new SocialGraph();

		/// <summary>The storage server: the players' blobs.</summary>
		public Storage Storage { get; } = new Storage();

		/// <summary>The market: the gifts and rewards players list for one another.</summary>
		public Market Market { get; }

		/// <summary>The guilds service: the clubs, their members, join requests and invites.</summary>
		public Guilds Guilds { get; }

		/// <summary>The messaging server: the conversations (club chats) and their messages.</summary>
		public Chat Chat { get; }

		/// <summary>The finder search service, on this machine: the game's documents and the club search.</summary>
		public Finder Finder { get; }

		/// <summary>The leaderboards: the scores players post per leaderboard and period.</summary>
		public Leaderboards Leaderboards { get; }

		/// <summary>The auction service, on this machine: the trading offers players post for one another.</summary>
		public Auction Auction { get; }

		/// <summary>The web farm: the goods its players send to their mobile farms' back forty.</summary>
		public WebFarm WebFarm { get; } = new WebFarm();

		/// <summary>The cruise backend: the clubs' cruise orders and happiness.</summary>
		public CruiseShips CruiseShips { get; }

		/// <summary>The catch-the-monkey round dealer.</summary>
		public CatchTheMonkey CatchTheMonkey { get; } = new CatchTheMonkey();

		public GameServer()
		{
			Auction = new Auction(this);
			RuntimeConfig["AuctionUrl"] = Auction.Url;
			CruiseShips = new CruiseShips(this);
			Market = new Market(this);
			Guilds = new Guilds(this);
			Chat = new Chat(this);
			Finder = new Finder(this);
			RuntimeConfig["FinderUrl"] = Finder.Url;
			Leaderboards = new Leaderboards(this);
		}

		/// <summary>The variant the server assigns this player in each experiment it runs.</summary>
		public Dictionary<string, int> ExperimentVariants { get; } = new Dictionary<string, int>();

		/// <summary>The runtime configuration the server hands out: values by key.</summary>
		public Dictionary<string, string> RuntimeConfig { get; } = new Dictionary<string, string>();

		/// <summary>Game data values the server's experiments override: data id, field path, value.</summary>
		public List<string[]> ValueOverrides { get; } = new List<string[]>();

		/// <summary>Seconds the server's clock runs ahead of this machine's.</summary>
		public long TimeOffsetSeconds { get; set; }

		public long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds() + TimeOffsetSeconds; } }

		public event Action<bool> ConnectionChanged;

		/// <summary>The services' session tokens, by player id.</summary>
		public Dictionary<string, string> SessionTokens { get; } = new Dictionary<string, string>();

		/// <summary>Signs the player in to the services: a new session token, kept as the player's.</summary>
		public string SignIn(string playerId)
		{
			return SessionTokens[playerId] = Guid.NewGuid().ToString("N");
		}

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
