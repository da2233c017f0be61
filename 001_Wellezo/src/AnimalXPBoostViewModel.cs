/*
 * Exposes the boost manager's timers, flags and pricing to a dialog as bindable properties, and
 * turns the dialog's buttons into activation paths. Every getter reads the static
 * AnimalXPBoostManager.Instance, so the manager must exist before the view binds. Initialize finds
 * the IAP record for the current pricing arm, resolves its store item for Price and subscribes to
 * purchase success. The gem path and the purchase-success path both finish in OnClickOfActivate,
 * which marks the boost active and notifies the view.
 */
using Wellezo.Payments.IAP;
using UnityEngine;
using Legacy.Wellezo.Dravalin;

public class AnimalXPBoostViewModel : ViewModelBase
{
    /// <summary>
    /// Polled each second for the countdown. Each read also runs the manager's expiry check, which
    /// can clear its enabled flag and raise its update event. The value is server seconds remaining
    /// and goes negative after expiry.
    /// </summary>
    [Observe(ObserveFrequency.Second)]
    public string timeLeftForBoostBuildable
    {
        get
        {
            return AnimalXPBoostManager.Instance.GetTimeLeftForBoostBuildable().ToString();
        }
    }
    [Observe(ObserveFrequency.Second)]
    public string timeLeftForBoostActiveState
    {
        get
        {
            return AnimalXPBoostManager.Instance.GetTimeLeftForBoostActiveState().ToString();
        }
    }

    public bool IsFirstTime
    {
        get
        {
            return !(AnimalXPBoostManager.Instance.IsRepeating);
        }
    }
    public bool IsBoostActive
    {
        get
        {
            return AnimalXPBoostManager.Instance.IsBoostActive;
        }
    }

    public bool IsDollarSpendActive
    {
        get 
        { 
            return AnimalXPBoostManager.Instance.IsDollarSpend;
        }
    }

    public int GemAmount
    {
        get
        {
            return AnimalXPBoostManager.Instance.GemAmount;
        }
    }
    private bool _shouldShowCelebrationVfx;

    public bool showCelebrationVfx
    {
        get { return _shouldShowCelebrationVfx; }
    }

    private ProtoInAppPurchase _iapData;
    private PurchasableItem _purchasableItem;

    private string IAPItemId 
    {
        get 
        {
            return AnimalXPBoostManager.Instance.GetIAPItemId;
        }
    }

   [Observe(ObserveFrequency.Second)]
    public string Price
    {
        get
        {
            // The literal "NULL" shows until Initialize resolves a store item, for example when
            // the IAP record or the purchaser is missing.
            if (_purchasableItem == null)
                return "NULL";

            return _purchasableItem.DisplayPrice;
        }
    }

    #region Initialize Methods
    public override void Initialize(ViewModelBase parent, params System.Object[] models)
    {
        // Runs before the IAP lookup below, so on a first call Price is read while
        // _purchasableItem is still unset.
        TriggerViewStat();
        base.Initialize(parent, models);
        _iapData = SVProtoDatabase.GetDataByTypeAndId<ProtoInAppPurchase>(IAPItemId);
        // Without a record there is no item code, so there is no store item and no success
        // subscription; Price stays "NULL" and the dollar button returns early.
        if (_iapData == null)
            return;


        if (InAppPurchasePackage.instance != null && InAppPurchasePackage.instance.InAppPurchaser != null
            && InAppPurchasePackage.instance.InAppPurchaser.PurchasableItemsById != null)
        {
            InAppPurchasePackage.instance.InAppPurchaser.PurchasableItemsById.TryGetValue(_iapData.itemCode,
                        out _purchasableItem);
            GameMECOManager.PurchaseSuccessful += OnPurchaseSuccessful;
        }

    }
    #endregion
    #region IAP Methods

    public void OnPurchaseSuccessful(string purchasedItemCode, ProtoInAppPurchase protoInAppPurchase)
    {
        if (_iapData == null)
            return;
        // The success event fires for any purchase, so only a matching item code proceeds. The
        // handler unsubscribes before activating, so a later event cannot activate again.
        if (purchasedItemCode.Equals(_iapData.itemCode))
        {
            GameMECOManager.PurchaseSuccessful -= OnPurchaseSuccessful;
            // When this view model sits under another boost view model, the parent's dialog is
            // closed before activation runs here.
            var viewModel = _parent as AnimalXPBoostViewModel;
            if (viewModel)
                viewModel.OnOkayClicked();
            OnClickOfActivate();
        }
    }

    public void OnPurchaseResult(string result, string skuId, Transaction purchaseData, string moreInfo)
    {
        GameMECOManager.OnPurchaseIAPProductCallback -= OnPurchaseResult;
        GameMECOManager.PurchaseSuccessful -= OnPurchaseSuccessful;
      
    }
    #endregion

    /// <summary>
    /// Initializes the view model without a parent.
    /// </summary>
    void Start()
    {
        Initialize(null);
    }

    #region Methods for Dialogue Buttons Actions
    public void OnClickOfActivate()
    {
        if (AnimalXPBoostManager.Instance.IsFeatureReady())
        {
            // The manager's setter starts the boost, resets the unpurchased-streak count, sets the
            // 12-hour active timer and raises its update event. IsRepeating then turns IsFirstTime
            // false.
            AnimalXPBoostManager.Instance.IsBoostActive = true;
            AnimalXPBoostManager.Instance.IsRepeating = true;
            _shouldShowCelebrationVfx = true;
            NotifyPropertyChanged("IsBoostActive");
            NotifyPropertyChanged("IsFirstTime");
            NotifyPropertyChanged("showCelebrationVfx");
            StatManager.Instance.TrackCount("game_actions", "activated", "animalxp_boost", 1);
        }
        else
        {
            // If the feature is ineligible or the connectivity check fails, the dialog just
            // closes.
            AnimalXPBoostManager.Instance.closeAnimalXPBoostDialog(gameObject);
        }
    }
    public void OnOkayClicked()
    {
        AnimalXPBoostManager.Instance.closeAnimalXPBoostDialog(gameObject);
    }

    public void OnBuyThroughGemActivate()
    {
        StatManager.Instance.TrackCount("hud_clicks", "dialog", "animalxp_boost_gem", "buy", "iap", GemAmount.ToString(), 1);
        // The manager compares the gem balance with GemAmount. If it is short, a
        // need-more-currency alert is raised; otherwise, after the deduction is confirmed,
        // OnClickOfActivate runs.
        AnimalXPBoostManager.Instance.OnGemSpendActivate(OnClickOfActivate);
    }

    public void OnBuyThroughDollarActivate()
    {
        StatManager.Instance.TrackCount("hud_clicks", "dialog", "animalxp_boost_dollar", "buy", "iap", Price, 1);
        if (_iapData == null)
            return;

        // Whatever the result, OnPurchaseResult unsubscribes both this callback and the success
        // handler added in Initialize.
        GameMECOManager.OnPurchaseIAPProductCallback += OnPurchaseResult;
        GameMECOManager.Singleton.PurchaseItem(_iapData, 0, string.Empty);
    }

    private void TriggerViewStat() 
    {
        if (IsBoostActive)
        {
            StatManager.Instance.TrackCount("hud_clicks", "dialog", "animalxp_boost_active", "view", 1);
        }
        else
        {
            string deliveryName;
            string ftue;
            // First-time viewers log "0" in place of a price; repeat viewers log the store display
            // price or the gem count.
            if (IsDollarSpendActive)
            {
                deliveryName = "animalxp_boost_dollar";
                ftue = IsFirstTime ?"0" : Price;
            }
            else 
            {
                deliveryName = "animalxp_boost_gem";
                ftue = IsFirstTime ? "0" : GemAmount.ToString();
            }
            StatManager.Instance.TrackCount("hud_clicks", "dialog", deliveryName, "view", "key", ftue, 1);
        }
    }
    #endregion
}
