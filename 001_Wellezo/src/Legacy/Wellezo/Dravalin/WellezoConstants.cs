namespace Legacy.Wellezo.Dravalin
{
	/// <summary>The game's ids at the maker's services and the social networks, and their addresses.</summary>
	public static class WellezoConstants
	{
		/// <summary>The game's id at the maker's services.</summary>
		public const string AppId = "5001";

		/// <summary>The game's app id at Facebook's sign-in.</summary>
		public const string FacebookAppId = "5001001";

		/// <summary>Whether the device is an Amazon Kindle, whose store sells through Amazon.</summary>
		public static bool IsKindle
		{
			get { return UnityEngine.SystemInfo.deviceModel.StartsWith("Amazon", System.StringComparison.Ordinal); }
		}

		/// <summary>The player's locale, as the texts are shown in (en_US, fr_FR, …).</summary>
		public static string LocaleCode
		{
			get { return ZLocManager.Instance != null ? ZLocManager.Instance.Locale : ZLocManager.DefaultLocale; }
		}

		/// <summary>
		/// The Graph API's address with its version, from the runtime configuration; by default a
		/// service on this machine.
		/// </summary>
		public static string FacebookGraphUrl
		{
			get { return SVZRuntime.GetOrDefault("FacebookGraphUrl", "http://127.0.0.1/v2.5/"); }
		}

		/// <summary>The finder search service's address, from the runtime configuration; by default this machine.</summary>
		public static string FinderUrl
		{
			get { return SVZRuntime.GetOrDefault("FinderUrl", "http://127.0.0.1"); }
		}

		/// <summary>The auction (trading) service's address, from the runtime configuration; by default this machine.</summary>
		public static string AuctionUrl
		{
			get { return SVZRuntime.GetOrDefault("AuctionUrl", "http://127.0.0.1"); }
		}

		/// <summary>Whether the messaging server knows players by their game player id (rather than their account id).</summary>
		public const bool ConversationServerUsesPlayerIDForThisGame = true;

		/// <summary>The messaging server's host, from the runtime configuration; by default this machine.</summary>
		public static string ZoomHost
		{
			get { return SVZRuntime.GetOrDefault("ZoomHost", "127.0.0.1"); }
		}

		/// <summary>
		/// The address of the maker's graph2 proxy, which ZSR requests go to, from the runtime
		/// configuration; by default a service on this machine.
		/// </summary>
		public static string DapiV2Url
		{
			get { return SVZRuntime.GetOrDefault("DapiV2Url", "http://127.0.0.1/"); }
		}
	}
}
