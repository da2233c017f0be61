// Stand-in for the maker's finder search service: the service is not rebuilt. It listens on this
// machine (an HTTP listener on a free local port, one for the process, which answers for the
// latest game server) and keeps the documents the game stores in each index by id, with their
// versions; it answers a document, a search of an index's documents by equal fields, and the
// suggested clubs query over the guilds service's clubs, best matches first.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

namespace GameServerStandIn
{
	public class Finder
	{
		static HttpListener s_listener;
		static Finder s_current;
		readonly GameServer _server;
		readonly Dictionary<string, Dictionary<string, object>> _documents = new Dictionary<string, Dictionary<string, object>>();

		/// <summary>The service's address on this machine.</summary>
		public static string Url { get; private set; }

		public Finder(GameServer server)
		{
			_server = server;
			lock (typeof(Finder))
			{
				s_current = this;
				if (s_listener == null) Listen();
			}
		}

		/// <summary>The document stored in the index under the id, or null.</summary>
		public Dictionary<string, object> Document(string index, string id)
		{
			lock (_documents) return _documents.TryGetValue(index + "/" + id, out var doc) ? doc : null;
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
			object answer;
			lock (typeof(Finder)) answer = s_current.Answer(context.Request.HttpMethod, context.Request.Url.AbsolutePath, body);
			byte[] bytes = Encoding.UTF8.GetBytes(answer == null ? "null" : JsonSerializer.Serialize(new Dictionary<string, object> { { "status", "success" }, { "code", "SUCCESS" }, { "data", answer } }));
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		/// <summary>The data answered to the request (path /app/{app}/index/{index}/…), or null for nothing.</summary>
		object Answer(string method, string path, string body)
		{
			string[] parts = path.Trim('/').Split('/');
			if (parts.Length < 5 || parts[0] != "app" || parts[2] != "index") return null;
			string index = parts[3];
			var request = body.Length > 0 ? Read(JsonDocument.Parse(body).RootElement) as Dictionary<string, object> : null;
			lock (_documents)
			{
				if (parts[4] == "id" && parts.Length > 5)
				{
					string key = index + "/" + parts[5];
					if (method == "PUT")
					{
						if (!_documents.TryGetValue(key, out var doc)) _documents[key] = doc = new Dictionary<string, object>();
						foreach (var field in request ?? new Dictionary<string, object>()) doc[field.Key] = field.Value;
						doc["_version"] = Convert.ToInt64(doc.TryGetValue("_version", out object v) ? v : 0L) + 1;
					}
					return _documents.TryGetValue(key, out var found) ? found : null;
				}
				if (parts[4] != "search" || request == null) return null;
				if (index == "guilds") return new Dictionary<string, object> { { "matches", SuggestedClubs((Dictionary<string, object>)request["params"]) } };
				var matches = _documents.Where(d => d.Key.StartsWith(index + "/") && request.All(f => d.Value.TryGetValue(f.Key, out object value) && Equals(Convert.ToString(value, CultureInfo.InvariantCulture), Convert.ToString(f.Value, CultureInfo.InvariantCulture))));
				return new Dictionary<string, object> { { "matches", matches.Select(d => (object)d.Value).ToList() } };
			}
		}

		/// <summary>
		/// Clubs of the invite status and language, with members in range, that the player's level may
		/// join and that are not excluded; the smallest weighted distance of their medians to the
		/// player's buckets first.
		/// </summary>
		List<object> SuggestedClubs(Dictionary<string, object> p)
		{
			double Number(string key) => Convert.ToDouble(p[key], CultureInfo.InvariantCulture);
			var excluded = Convert.ToString(p["excludedGuildIds"]).Split(',');
			return _server.Social.Clubs
				.Where(c => (c.Closed ? "closed" : "open") == (string)p["inviteStatus"] && (c.Language ?? "").ToLowerInvariant() == (string)p["LanguageCode"]
					&& c.Roles.Count >= Number("MemberMinimum") && c.Roles.Count <= Number("MemberMaximum") && c.LevelRequirement <= Number("PlayerLevel") && !excluded.Contains(c.Id))
				.OrderBy(c => Number("MADBucketWeight") * Math.Abs(Number("playerMADBucket") - c.MedianBuckets[0]) + Number("LoginsBucketWeight") * Math.Abs(Number("playerLoginsBucket") - c.MedianBuckets[1])
					+ Number("LevelBucketWeight") * Math.Abs(Number("playerLevelBucket") - c.MedianBuckets[2]))
				.ThenBy(c => c.Id)
				.Take((int)Number("size"))
				.Select(c => (object)new Dictionary<string, object> { { "guild", Guilds.GuildJson(c) }, { "members", Guilds.MembersJson(c) } }).ToList();
		}

		internal static object Read(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(f => f.Name, f => Read(f.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Read).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
