using Wellezo.Dravalin.Services.Common;

namespace Legacy.Wellezo.Dravalin
{
	/// <summary>The maker's platform client: the session the services last signed the player in with.</summary>
	public class DapiClientV2
	{
		public static readonly DapiClientV2 Singleton = new DapiClientV2();

		private DapiClientV2()
		{
			DRAVALINPackageManager.ServicePackageAuthenticate += (session, autoFlag) => CurrentSession = session;
		}

		public ServiceSession CurrentSession { get; private set; }

		/// <summary>The player's account id at the services; 0 before the sign-in.</summary>
		public long Zid
		{
			get { return CurrentSession != null ? long.Parse(CurrentSession.UserId) : 0; }
		}
	}
}
