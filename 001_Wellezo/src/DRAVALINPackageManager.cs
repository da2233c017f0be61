using System;
using Legacy.Wellezo.Dravalin;
using Wellezo.Core.CustomCoroutines;
using Wellezo.Dravalin.Services.Common;

/// <summary>
/// The maker's service packages: the sign-in that the packages wait on, and the component their
/// coroutines run on.
/// </summary>
public static class DRAVALINPackageManager
{
	/// <summary>Raised when the services have signed the player in: the session, and whether the sign-in was automatic.</summary>
	public static event Action<ServiceSession, bool> ServicePackageAuthenticate;

	/// <summary>The SDK's coroutine runner, on the SDK's object.</summary>
	public static Coroutines Coroutines
	{
		get
		{
			if (DRAVALINComponent.Singleton == null)
			{
				return null;
			}
			return DRAVALINComponent.Singleton.GetComponent<Coroutines>() ?? DRAVALINComponent.Singleton.gameObject.AddComponent<Coroutines>();
		}
	}

	/// <summary>The common services package, for requests made as the signed-in player.</summary>
	public static readonly IServicesCommonPackage ServicesCommon = new ServicesCommonPackage(new ServicesSettings(WellezoConstants.AppId));

	/// <summary>The common services package, for requests made as the game itself.</summary>
	public static readonly IServicesCommonPackage ServicesCommonAppAuth = new ServicesCommonPackage(new ServicesSettings(WellezoConstants.AppId));

	/// <summary>Tells the packages that the services signed the player in with the session.</summary>
	public static void Authenticate(ServiceSession session, bool autoFlag)
	{
		ServicePackageAuthenticate?.Invoke(session, autoFlag);
	}
}
