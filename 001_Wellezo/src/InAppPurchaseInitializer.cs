/*
 * Unity component that waits for the service-package authentication event, keeps the session,
 * initializes the manager singleton and raises a static flag, and notifies the purchaser when the
 * app resumes; it subscribes in Awake and unsubscribes in OnDestroy.
 */
using UnityEngine;
using Wellezo.Dravalin.Services.Common;
using Wellezo.Core.ZLogger;

public class InAppPurchaseInitializer: MonoBehaviour
{
	private const string ZRT_KEY_IAP_RETRY_DELAY = "Iap_Retry_Delay";
	/// <summary>
	/// Static, so shared by every instance, and nothing here resets it to false.
	/// </summary>
	public static bool Initialized = false;
	static Wellezo.Core.ZLogger.Logger logger = null;
	private Wellezo.Payments.IAP.InAppPurchaserBase InAppPurchaser
	{
		get { return Wellezo.Payments.IAP.InAppPurchasePackage.Instance == null 
			? null : Wellezo.Payments.IAP.InAppPurchasePackage.instance.InAppPurchaser; }
	}

	void Start()
	{
		logger = new Wellezo.Core.ZLogger.Logger (typeof (InAppPurchaseInitializer));
	}

	private ServiceSession serviceSession;
	
	void Awake ()
	{
		DRAVALINPackageManager.ServicePackageAuthenticate += HandleAuthenticate;
	}

	void OnDestroy()
	{
		DRAVALINPackageManager.ServicePackageAuthenticate -= HandleAuthenticate;
	}

	void OnApplicationPause (bool pause)
	{
		// A false pause means the app is resuming.
		if (!pause && (InAppPurchaser != null))
		{
			InAppPurchaser.OnResume ();
		}
	}
	
	void HandleAuthenticate (Wellezo.Dravalin.Services.Common.ServiceSession session, bool autoFlag)
	{
		serviceSession = session;
		
		Legacy.Wellezo.Dravalin.GameMECOManager.Singleton.Initialize ();
		
		
		// Set only after Initialize returns, so an exception there leaves it false.
		Initialized = true;

		Wellezo.Core.CustomCoroutines.Coroutines coroutines = DRAVALINPackageManager.Coroutines;
	}
}
