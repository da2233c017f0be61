/*
 * Decides whether an upgrade-pack HUD widget is shown for the barn or silo. It shows only for
 * players with zero recorded transactions, outside experiment variant 0, while a
 * FarmStorageManager hud flag is set. Toaster views, purchases, widget disabling and storage
 * upgrades each re-raise isActive, and tapping clears both flags.
 */
using Zervenue;
using com.wellezo.livestream.gateway;
using Legacy.Wellezo.Dravalin;

public class SiloBarnHudViewModel : ViewModelBase
{

	protected void Start()
	{
		// Awake already initializes, so this check avoids a second Initialize when Start follows.
		if (!IsInitialized)
		{
			Initialize(null, null);
		}

		HUDWidgetPriorityHandler.HudWidgetDisabled += OnHudWidgetDisabled;
		SVGameNotifications.UpgradeToasterSeen += SVGameNotifications_UpgradeToasterSeen;
		GameMECOManager.PurchaseSuccessful += OnPurchaseSuccessful;
		SVGameNotifications.StorageUpgrade += SVGameNotifications_StorageUpgrade;
	}

	public void Awake()
	{
		Initialize(null, null);
	}

	private void SVGameNotifications_UpgradeToasterSeen()
	{
		NotifyPropertyChanged("isActive");
	}

	void OnPurchaseSuccessful(string logStub, ProtoInAppPurchase part)
	{
		NotifyPropertyChanged("isActive");
	}

	protected override void OnDestroy()
	{
		HUDWidgetPriorityHandler.HudWidgetDisabled -= OnHudWidgetDisabled;
		SVGameNotifications.UpgradeToasterSeen -= SVGameNotifications_UpgradeToasterSeen;
		GameMECOManager.PurchaseSuccessful -= OnPurchaseSuccessful;
		SVGameNotifications.StorageUpgrade -= SVGameNotifications_StorageUpgrade;
	}
	
	public void OnHudWidgetDisabled()
	{
		NotifyPropertyChanged("isActive");
	}

	void SVGameNotifications_StorageUpgrade(FarmStorageType type)
	{
		if(type == FarmStorageType.Barn)
		{
			// An upgraded storage type no longer needs the offer, so both its flags are cleared
			// before refreshing visibility.
			FarmStorageManager.uiActiveBarn = false;
			FarmStorageManager.hudBarn = false;
			NotifyPropertyChanged("isActive");
		}
		else if(type == FarmStorageType.Silo)
		{
			FarmStorageManager.uiActiveSilo = false;
			FarmStorageManager.hudSilo = false;
			NotifyPropertyChanged("isActive");
		}
	}

	public bool isActive
	{

		get
		{
			if(PlayerPurchaseTracker.Instance != null)
			{
				// Both conditions must hold: zero transactions with hudSilo set gives true, while
				// any transaction makes it false regardless of the flags.
				bool hasntPayed = PlayerPurchaseTracker.Instance.getTotalTransactions() == 0 && 
					(FarmStorageManager.hudBarn || FarmStorageManager.hudSilo);

				int controlVariant = EosManager.Instance.GetExperimentVariantAsInt("tt_upgradepack_np");

				return hasntPayed && controlVariant != 0;
			}
		
			return false;
		}
	}

	// Possible values:
	// set to Silo
	// set to Barn
	// null
	public string SiloOrBarn
	{
		get
		{
			int controlVariant = EosManager.Instance.GetExperimentVariantAsInt("tt_upgradepack_np");
			if(PlayerPurchaseTracker.Instance.getTotalTransactions() != 0 || controlVariant == 0)
				return null;

			if(FarmStorageManager.hudBarn && FarmStorageManager.hudSilo)
			{
				// Integer Range(1, 11) yields 1 to 10, so 1-5 pick Silo and 6-10 pick Barn, an
				// even split that can change on each read.
				int randomChoice = UnityEngine.Random.Range(1, 11);
				if(randomChoice <= 5)
					return "Silo";
				else if(randomChoice > 5)
					return "Barn";
			}
			else if(FarmStorageManager.hudBarn)
				return "Barn";
			else if(FarmStorageManager.hudSilo)
				return "Silo";

			return null;
		}
	}

	public void OnClick()
	{
		FarmStorageManager.hudBarn = false;
		FarmStorageManager.hudSilo = false;
	}
}
