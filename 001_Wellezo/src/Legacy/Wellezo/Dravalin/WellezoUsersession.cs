namespace Legacy.Wellezo.Dravalin
{
	/// <summary>The player's session on a social network: their game id, network id and token.</summary>
	public class WellezoUsersession
	{
		public WellezoUsersession(ZDKSNID snid, string appId)
		{
			Snid = snid;
			AppId = appId;
		}

		public ZDKSNID Snid { get; private set; }

		/// <summary>The game the session was opened for.</summary>
		public string AppId { get; private set; }

		/// <summary>The player's id in the game.</summary>
		public long Zid { get; set; }

		/// <summary>The player's id on the network.</summary>
		public string UserId { get; set; }

		public string SessionToken { get; set; }

		/// <summary>When the token runs out, as the network gave it.</summary>
		public string Expires { get; set; }
	}
}
