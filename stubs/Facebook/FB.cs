// Stand-in for the Facebook SDK for Unity (namespace Facebook.Unity), which no registry serves: the
// sign-in service is not rebuilt. It signs in only the Facebook user that a test's own call put at
// the device, keeps that login and its token until LogOut, and answers Graph API calls for the
// signed-in user from the game server stand-in's social graph ("me", "me/friends": the linked
// Facebook accounts of the friends of the player who linked this account, "me/permissions"),
// whatever host the query names. Like the SDK's, its callbacks come on a later frame.
using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}

	public static class FB
	{
		/// <summary>Facebook's number among the networks whose accounts the game server links.</summary>
		const int Network = 1;

		static SocialGraph s_graph;
		static string s_deviceUser;

		/// <summary>The app events the game logged, by name, oldest first.</summary>
		public static readonly List<string> AppEvents = new List<string>();

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		/// <summary>
		/// Puts a Facebook user at the device, whom the next login dialog signs in; their friends are
		/// read from the graph. Only a test calls this: with nobody at the device a login is cancelled.
		/// </summary>
		public static void SetDeviceUser(SocialGraph graph, string userId)
		{
			s_graph = graph;
			s_deviceUser = userId;
		}

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			EngineLoop.Post(() =>
			{
				IsInitialized = true;
				onInitComplete?.Invoke();
			});
		}

		public static void ActivateApp() { AppEvents.Add("fb_mobile_activate_app"); }

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) { AppEvents.Add(logEvent); }

		public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null) { AppEvents.Add("fb_mobile_purchase"); }

		/// <summary>A new login ends the old one; it is cancelled when nobody is at the device.</summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			string user = s_deviceUser;
			List<string> granted = (permissions ?? new string[0]).ToList();
			EngineLoop.Post(() =>
			{
				AccessToken.CurrentAccessToken = user == null ? null : new AccessToken(Guid.NewGuid().ToString("N"), user, DateTime.Now.AddDays(60), granted);
				var answer = new Dictionary<string, object>();
				if (user == null) answer["cancelled"] = true;
				else answer["access_token"] = AccessToken.CurrentAccessToken.TokenString;
				callback?.Invoke(new Result(answer, null) { AccessToken = AccessToken.CurrentAccessToken });
			});
		}

		public static void LogOut() { AccessToken.CurrentAccessToken = null; }

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			Result result = Answer(query, method);
			EngineLoop.Post(() => callback?.Invoke(result));
		}

		/// <summary>Sends the request to the friends; nothing reaches them here.</summary>
		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			Result result = !IsLoggedIn ? Error("An active access token must be used", 2500)
				: new Result(new Dictionary<string, object> { { "request", Guid.NewGuid().ToString("N") }, { "to", (to ?? new string[0]).ToList<object>() } }, null);
			EngineLoop.Post(() => callback?.Invoke(result));
		}

		/// <summary>The Graph API's answer for the signed-in user; the query's token must be theirs.</summary>
		static Result Answer(string query, HttpMethod method)
		{
			Uri uri;
			string path = Uri.TryCreate(query, UriKind.Absolute, out uri) ? uri.AbsolutePath + uri.Query : query;
			string[] parts = path.Split(new[] { '?' }, 2);
			Dictionary<string, string> args = (parts.Length > 1 ? parts[1] : string.Empty).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(a => a.Split(new[] { '=' }, 2)).GroupBy(a => a[0]).ToDictionary(g => g.Key, g => g.Last().Length > 1 ? Uri.UnescapeDataString(g.Last()[1]) : string.Empty);
			List<string> edges = parts[0].Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).SkipWhile(s => s.StartsWith("v") && s.Contains('.')).ToList();
			AccessToken token = AccessToken.CurrentAccessToken;
			string tokenString;
			if (token == null || (args.TryGetValue("access_token", out tokenString) && tokenString != token.TokenString))
			{
				return Error("Invalid OAuth access token.", 190);
			}
			if (edges.Count > 0 && edges[0] == token.UserId)
			{
				edges[0] = "me";
			}
			string edge = string.Join("/", edges);
			if (edge == "me" && method == HttpMethod.GET)
			{
				var me = new Dictionary<string, object> { { "id", token.UserId } };
				PlayerProfile profile = s_graph != null ? s_graph.Find(s_graph.PlayerOfAccount(Network, token.UserId)) : null;
				if (profile != null && profile.Name != null) me["name"] = profile.Name;
				return new Result(me, null);
			}
			if (edge == "me/friends" && method == HttpMethod.GET)
			{
				return Friends(token.UserId, args);
			}
			if (edge == "me/permissions" && method == HttpMethod.GET)
			{
				List<object> granted = token.Permissions.Select(p => (object)new Dictionary<string, object> { { "permission", p }, { "status", "granted" } }).ToList();
				return new Result(new Dictionary<string, object> { { "data", granted } }, null);
			}
			if (edge == "me/permissions" && method == HttpMethod.DELETE)
			{
				LogOut();
				return new Result(new Dictionary<string, object> { { "success", true } }, null);
			}
			return Error("Unknown path components: /" + edge, 2500);
		}

		/// <summary>A page of the user's friends (limit from offset), with paging.next while more remain.</summary>
		static Result Friends(string userId, Dictionary<string, string> args)
		{
			string playerId = s_graph != null ? s_graph.PlayerOfAccount(Network, userId) : null;
			List<string> friends = playerId == null ? new List<string>()
				: s_graph.FriendsOf(playerId).Select(id => s_graph.AccountOf(id, Network)).Where(id => id != null).ToList();
			string value;
			int limit = args.TryGetValue("limit", out value) ? int.Parse(value) : 25;
			int offset = args.TryGetValue("offset", out value) ? int.Parse(value) : 0;
			var answer = new Dictionary<string, object>();
			answer["data"] = friends.Skip(offset).Take(limit).Select(id =>
			{
				var friend = new Dictionary<string, object> { { "id", id }, { "installed", true } };
				PlayerProfile profile = s_graph.Find(s_graph.PlayerOfAccount(Network, id));
				if (profile != null && profile.Name != null) friend["name"] = profile.Name;
				return (object)friend;
			}).ToList();
			if (offset + limit < friends.Count)
			{
				answer["paging"] = new Dictionary<string, object> { { "next", "me/friends?limit=" + limit + "&offset=" + (offset + limit) } };
			}
			return new Result(answer, null);
		}

		static Result Error(string message, int code)
		{
			return new Result(new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "message", message }, { "code", code } } } }, message);
		}
	}
}
