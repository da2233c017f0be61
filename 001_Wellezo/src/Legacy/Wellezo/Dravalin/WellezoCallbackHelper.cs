using System.Collections.Generic;
using System.Globalization;
using Legacy.Wellezo.Dravalin.ZMiniJSON;

namespace Legacy.Wellezo.Dravalin
{
	/// <summary>
	/// Keeps the callbacks of the SDK's pending calls by key, and hands each call's JSON response to
	/// its callback once.
	/// </summary>
	public static class WellezoCallbackHelper
	{
		private static readonly Dictionary<string, BFCallback> s_callbacks = new Dictionary<string, BFCallback>();
		private static int s_lastKey;

		/// <summary>Keeps the callback and returns the key a response names it by.</summary>
		public static string AddCallbackObjectToCallbackDictionary(BFCallback callback)
		{
			string key = (++s_lastKey).ToString(CultureInfo.InvariantCulture);
			s_callbacks[key] = callback;
			return key;
		}

		/// <summary>
		/// Runs and forgets the callback the response names by its "callbackKey", with the
		/// "response" object, or with null and the "responseError" message. A key that is unknown or
		/// was already answered is ignored.
		/// </summary>
		public static void HandleCallbacks(string json)
		{
			Dictionary<string, object> message = Json.Deserialize(json) as Dictionary<string, object>;
			BFCallback callback;
			string key = message != null ? message.GetOrDefault("callbackKey", string.Empty) : string.Empty;
			if (!s_callbacks.TryGetValue(key, out callback))
			{
				return;
			}
			s_callbacks.Remove(key);
			object response, error;
			message.TryGetValue("response", out response);
			message.TryGetValue("responseError", out error);
			callback(error == null ? response as Dictionary<string, object> : null, error as string);
		}
	}
}
