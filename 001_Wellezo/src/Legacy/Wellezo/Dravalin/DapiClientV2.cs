using Wellezo.Core.Util;
using Wellezo.Dravalin.Services.Common;

namespace Legacy.Wellezo.Dravalin
{
	/// <summary>The maker's platform client: the session the services last signed the player in with.</summary>
	public class DapiClientV2
	{
		/// <summary>The signed-in session as the service calls send it: the player, the token and the account.</summary>
		public class SessionObject
		{
			public string PlayerId;
			public string SessionToken;
			public Snid SnId;
			public long Zid;
		}

		public static readonly DapiClientV2 Singleton = new DapiClientV2();

		/// <summary>Keeps the session the services signed the player in with.</summary>
		public void SetSession(ServiceSession session)
		{
			CurrentSessionObject = new SessionObject
			{
				PlayerId = session.UserId,
				SessionToken = session.Token,
				SnId = Snid.Anonymous,
				Zid = long.Parse(session.UserId)
			};
		}

		/// <summary>The session; null before the sign-in.</summary>
		public SessionObject CurrentSessionObject { get; private set; }

		/// <summary>The player's account id at the services; 0 before the sign-in.</summary>
		public long Zid
		{
			get { return CurrentSessionObject != null ? CurrentSessionObject.Zid : 0; }
		}
	}
}
