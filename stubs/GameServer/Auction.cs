// Stand-in for the maker's auction service (the trading market between players): the service is not
// rebuilt. It listens on this machine (an HTTP listener on a free local port, one for the process,
// which answers for the latest game server) and keeps the offers the game posts, as it posts them,
// with their state and buyer; it answers a player's offers, a buy by another player (an open offer
// becomes closed), the seller's collect of a sold offer (rewarded), cancel (deleted) and close, and
// refuses calls whose session token is not the player's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

namespace GameServerStandIn
{
	public class Auction
	{
		/// <summary>The offers' states, as the game numbers them.</summary>
		public const long Open = 0, Closed = 1, Denied = 2, Rewarded = 3, Deleted = 4;

		static HttpListener s_listener;
		static Auction s_current;
		readonly GameServer _server;
		readonly List<Dictionary<string, object>> _offers = new List<Dictionary<string, object>>();

		/// <summary>The service's address on this machine.</summary>
		public static string Url { get; private set; }

		public Auction(GameServer server)
		{
			_server = server;
			lock (typeof(Auction))
			{
				s_current = this;
				if (s_listener == null) Listen();
			}
		}

		/// <summary>The offer kept under the id, or null.</summary>
		public Dictionary<string, object> Offer(string id)
		{
			lock (_offers) return _offers.FirstOrDefault(o => (string)o["marketId"] == id);
		}

		/// <summary>The player buys the offer: an error when it is not open or is the player's own.</summary>
		public string Buy(string playerId, string id)
		{
			lock (_offers)
			{
				var offer = Offer(id);
				if (offer == null) return "NOT_FOUND";
				if ((string)offer["ownerId"] == playerId) return "OWN_OFFER";
				if ((long)offer["state"] != Open) return "NOT_OPEN";
				offer["state"] = Closed;
				offer["buyerId"] = playerId;
				return null;
			}
		}

		static void Listen()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + port;
			s_listener = new HttpListener();
			s_listener.Prefixes.Add(Url + "/");
			s_listener.Start();
			s_listener.BeginGetContext(OnContext, null);
		}

		static void OnContext(IAsyncResult result)
		{
			HttpListenerContext context = s_listener.EndGetContext(result);
			s_listener.BeginGetContext(OnContext, null);
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			var request = body.Length > 0 ? Finder.Read(JsonDocument.Parse(body).RootElement) as Dictionary<string, object> : null;
			string error;
			object answer;
			lock (typeof(Auction))
			{
				Auction auction = s_current;
				string zid = context.Request.Headers["x-authorization-zid"];
				error = zid != null && auction._server.SessionTokens.TryGetValue(zid, out string token) && token == context.Request.Headers["x-authorization-token"]
					? null : "UNAUTHORIZED";
				answer = error == null ? auction.Answer(context.Request.HttpMethod, context.Request.Url.AbsolutePath, request, out error) : null;
			}
			object reply = error == null ? new Dictionary<string, object> { { "data", answer } }
				: new Dictionary<string, object> { { "error_data", new Dictionary<string, object> { { "code", 400L }, { "msg", error } } } };
			byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
			context.Response.StatusCode = error == null ? 200 : 400;
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		/// <summary>The data answered to the request (path /auctions/app/{app}/…); error says why it is refused.</summary>
		object Answer(string method, string path, Dictionary<string, object> request, out string error)
		{
			error = null;
			string[] parts = path.Trim('/').Split('/');
			string route = string.Join("/", parts.Skip(3));
			lock (_offers)
			{
				if (route == "market/select/player")
				{
					var players = ((List<object>)request["playerIds"]).Cast<string>();
					return players.Select(p => (object)new Dictionary<string, object> { { "data", _offers.Where(o => (string)o["ownerId"] == p && (long)o["state"] <= Denied).Cast<object>().ToList() } }).ToList();
				}
				if (route == "market/search")
				{
					return new Dictionary<string, object> { { "markets", _offers.Where(o => (long)o["state"] == Open).Cast<object>().ToList() } };
				}
				if (parts.Length < 7 || parts[3] != "player" || parts[5] != "market") return null;
				string player = parts[4], id = parts[6], action = parts.Length > 7 ? parts[7] : null;
				var offer = Offer(id);
				if (action == null && method == "PUT")
				{
					if (offer != null) { error = "EXISTS"; return null; }
					request["marketId"] = id;
					request["ownerId"] = player;
					request["state"] = Open;
					_offers.Add(request);
					return request;
				}
				if (offer == null) { error = "NOT_FOUND"; return null; }
				if (action == "buy") { error = Buy(player, id); return offer; }
				bool own = (string)offer["ownerId"] == player;
				long state = (long)offer["state"];
				if (action == "reward" && own && state == Closed) offer["state"] = Rewarded;
				else if (action == "cancel" && own && state == Open) offer["state"] = Deleted;
				else if (action == "close" && own && state != Rewarded) offer["state"] = state == Open ? Deleted : Rewarded;
				else error = "NOT_ALLOWED";
				return offer;
			}
		}
	}
}
