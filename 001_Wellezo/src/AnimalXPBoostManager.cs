using System;
using System.Collections.Generic;
using UnityEngine;
using Legacy.Wellezo.Common;
using Legacy.Wellezo.Dravalin;

/// <summary>
/// Singleton that owns the boost's offer window, its twelve-hour active window and the
/// unpurchased-streak count, and persists all of them through the user blob.
/// </summary>
public class AnimalXPBoostManager : MonoBehaviour, IUserBlobCallbacks2
{
    #region Properties
    /// <summary>
    /// Returns true if the boost has been activated before, false otherwise.
    /// </summary>
    public bool IsRepeating
    {
        get { return _isRepeating; }
        set { _isRepeating = value; }
    }

    /// <summary>
    /// returns true if boost is activated, false if it is stopped
    /// </summary>
    public bool IsBoostActive
    {
        get { return _isBoostActive; }
        set
        {
            // Setting false still restarts the active timer and raises the update event; only true
            // marks a purchase, starts the boost and clears the unpurchased streak.
            _isBoostActive = value;
            if (value)
            {
                hasPurchasedInThisStreak = true;
                // ActivateBoost runs before the streak reset and the timer init, so IsFeatureReady
                // sees the count as it was before this purchase.
                ActivateBoost();
                FrequencyOfConsecutiveUnpurchasedStreak = 0;
            }
            InitActivatedBoostTimer();
            RaiseCallbackForEvent();
        }
    }

    /// <summary>
    /// Returns gem amount for Activation of Animal Xp Boost, based on the experiment arm
    /// </summary>
    public int GemAmount
    {
        get
        {
            // Variants 1, 2 and 3 map to 30, 50 and 70 gems; any other value, including 0, falls
            // back to 30.
            int priceVariant = EosManager.Instance.GetExperimentVariantAsInt("tt_xp_boost_pricing");
            if (priceVariant == 1)
                return 30;
            else if (priceVariant == 2)
                return 50;
           else if (priceVariant == 3)
                return 70;

            return 30;
        }
    }

    /// <summary>
    /// Returns Iap ID for Activation of Animal Xp Boost, based on the experiment pricing arm
    /// </summary>
    public string GetIAPItemId
    {
        get
        {
            // Uses the same experiment as GemAmount, so the gem price and the IAP tier stay on the
            // same arm.
            int priceVariant = EosManager.Instance.GetExperimentVariantAsInt("tt_xp_boost_pricing");
            if (priceVariant == 1)
                return "animal_xp_boost_experiment_low";
            else if (priceVariant == 2)
                return "animal_xp_boost_experiment_medium";
            else if (priceVariant == 3)
                return "animal_xp_boost_experiment_high";

            return "animal_xp_boost_experiment_low";
        }
    }
    /// <summary>
    /// returns if Boost is enabled 
    /// </summary>
    public bool IsBoostEnabled
    {
        get { return _isBoostEnabled; }
    }

    /// <summary>
    /// Event raised when one of the info variable changes
    /// </summary>
    public static event System.Action OnBoostValueUpdated;

    /// <summary>
    /// Indicates whether the AnimalXPBoost Info MOTD has already been shown in that session 
    /// </summary>
    public bool IsMotdShown
    {
        get { return _isMotdShown; }
        set { _isMotdShown = value; }
    }
    /// <summary>
    /// Indicates whether the AnimalXP Experiment with Dollar Spend is enabled 
    /// </summary>
     public bool IsDollarSpend
    {
        get
        {
            // True only for players in the dollar arm whose last transaction timestamp is 0.
            return EosManager.Instance.GetExperimentVariantAsInt("tt_xp_boost_dollar_spend") > 0 && 
                PlayerPurchaseTracker.Instance.getLastTransactionTimestamp() == 0;
        }

    }
    public void RaiseCallbackForEvent()
    {
        if (OnBoostValueUpdated != null)
            OnBoostValueUpdated();
    }

    public event Action OnFeaturePermanentlyDeactivated;

    #endregion
    #region Methods
    /// <summary>
    /// Only the exact type registers as Instance, so a subclass never replaces it.
    /// </summary>
    private AnimalXPBoostManager()
    {
        if (GetType() == typeof(AnimalXPBoostManager))
        {
            Instance = this;
        }
    }

    private void InitActivatedBoostTimer()
    {
        //Init boost active state for 12 hrs
        timeLeftForActivatedBoost = NetStatus.ServerTime + 12 * 3600;
    }
    void OnEntitiesLoaded()
    {
        if (!_isInitialized)
            IsFeatureEnabled();
    }

    /// <summary>
    /// Checks all the conditions satisfied to show the Motd
    /// </summary>
    public void checkAndAddMOTD()
    {
        if (IsFeatureEnabled() && !_isBoostActive
           && !_isMotdShown)
        {
            SVUIManager.Instance.OpenDialogByName("MOTDCard-AnimalXPBoost");
        }
    }

    /// <summary>
    /// Returns how much time is left for boost to get availble again
    /// </summary>
    public long GetTimeLeftForBoostBuildable()
    {
        return EvaluateTimeLeftForBoostBuildable();
    }
    /// <summary>
    /// Calculate time left for boost
    /// </summary>
    /// <returns> returns time left for boost </returns>
    private long EvaluateTimeLeftForBoostBuildable()
    {
        // Negative once the offer window has passed; the value is returned unclamped.
        long timeLeft = timeLeftForBoost - NetStatus.ServerTime;
        // The _isBoostEnabled guard makes the expiry, the event and the streak increment happen
        // once per window rather than on every poll.
        if (timeLeft <= 0 && _isBoostEnabled) //Expire when time for buyable state ends
        {
            _isBoostEnabled = false;
            RaiseCallbackForEvent();
            if (!hasPurchasedInThisStreak)
                FrequencyOfConsecutiveUnpurchasedStreak++;
        }
        return timeLeft;
    }

    /// <summary>
    /// Returns how much time is left for the activated boost
    /// </summary>
    public long GetTimeLeftForBoostActiveState()
    {
        return EvaluateTimeLeftForActivatedBoost();
    }

    /// <summary>
    /// Calculate time left for Active Boost
    /// </summary>
    /// <returns> returns time left for boost </returns>
    private long EvaluateTimeLeftForActivatedBoost()
    {
        long timeLeft = timeLeftForActivatedBoost - NetStatus.ServerTime;
        // With no clamp or guard, this raises the update event on every call after expiry.
        if (timeLeft <= 0)
        {
            _isBoostActive = false;
            RaiseCallbackForEvent();
        }
        return timeLeft;
    }

    /// <summary>
    /// Lists down all condition required for feature to become eligible
    /// </summary>
    private bool IsFeatureEnabled()
    {
        // Evaluating before the blob restores would compare against default timers and could
        // wrongly open a new window.
        if (!isBlobLoaded)
            return false;
        //Master Switch
        if (EosManager.Instance.GetExperimentVariantAsInt("tt_xp_boost_master") <= 0)
            return false;
        //Duration
        int Duration = EosManager.Instance.GetExperimentVariantAsInt("tt_xp_boost_active_duration");
        if (Duration == 0)
            return false;
        //Permanent Deactivation
        if (FrequencyOfConsecutiveUnpurchasedStreak >= 2)
        {
            OnFeaturePermanentlyDeactivated();
            return false;
        }

        //Check For Level Requirement
        int levelMin = (int)SVProtoDatabase.GetSetting("AnimalXPBoostMin");
        int levelMax = (int)SVProtoDatabase.GetSetting("AnimalXPBoostMax");

        // Re-queues the dialog at most once per run, and only when the offer is open, unbought and
        // at least 3 hours have passed since the popup was last shown (integer hours).
        if (_isBoostEnabled && !IsBoostActive && _isShownInThisIteration && (NetStatus.ServerTime - _lastPopupShownTime) / 3600 >= 3)
        {
            _isShownInThisIteration = false;
            QueueAnimalXPBoostDialog();
        }

        //At this point move on to second part of evaluation if BoostEnabled and BoostActive
        if (SVLevelManager.Instance.Level <= 0)
            return false;
        if (!SVQuestManager.isQuestCompleted("FTUE_Screenshot") &&
            !SVQuestManager.isQuestCompleted("FTUE_Screenshot_Ego"))
            return false;
        // Once enabled or active, the state stays true even outside the level range, so a running
        // window is not cut short.
        bool currentState = (((SVLevelManager.Instance.Level >= levelMin &&
            SVLevelManager.Instance.Level <= levelMax) &&
             timeToNextIteration <= NetStatus.ServerTime) || _isBoostActive || _isBoostEnabled);
        // Acts only on the false-to-true edge, so repeated polling does not restart the window.
        if (previousState == false && currentState == true)
        {
            _isBoostEnabled = true;
            _isInitialized = true;
            hasPurchasedInThisStreak = false;

            // Example: a Duration of 1 gives 2 × 86400 = 172800 seconds of offer window.
            timeLeftForBoost = NetStatus.ServerTime + (86400 * (Duration + 1));
            // The next window can open no sooner than 7 days after this one closes.
            timeToNextIteration = timeLeftForBoost + 7 * 24 * 60 * 60;//7 Days
            lastLevelUpTime = timeLeftForBoost;

            RaiseCallbackForEvent();
            StatManager.Instance.TrackCount("game_actions", "buildable", "animalxp_boost", "appear", 1);
        }
        // previousState is persisted, so the edge check still holds across sessions.
        previousState = currentState;
        return currentState;
    }

    public bool IsFeatureReady()
    {
        return IsFeatureEnabled() && SocialManager.FastConnectivityCheck();
    }

    /// <summary>
    /// Closes previous dialogs and open new dialog 
    /// </summary>
    public void openAnimalXPBoostDialog()
    {
        SVUIManager.Instance.CloseAllDialogs();
        SVUIManager.Instance.OpenDialogByName("AnimalXPBoostDialog");
    }
    /// <summary>
    /// Checks for MOTD, closes previous dialogs, and open new dialog 
    /// </summary>
    public void QueueAnimalXPBoostDialog()
    {
        // The dialog is queued only after the MOTD has been shown once.
        if (Instance.IsMotdShown)
        {
            SVUIManager.Instance.CloseAllDialogs();
            SVUIManager.Instance.QueueOrOpenDialog(SVUIManager.Instance.GetCustomDialogPrefab("AnimalXPBoostDialog"), true, (gameObject, obj) =>
            {
                // Records when the popup actually opened, which the 3-hour re-queue check depends
                // on.
                _lastPopupShownTime = NetStatus.ServerTime;
            });
        }
    }
    /// <summary>
    /// open the MOTD for AnimalXPBoost
    /// </summary>
    public void OpenAnimalXPBoostMotd()
    {
        SVUIManager.Instance.CloseAllDialogs();
        SVUIManager.Instance.OpenDialogByName("MOTDCard-AnimalXPBoost");
    }
    public void closeAnimalXPBoostDialog(GameObject gameObject)
    {
        SVUIManager.Instance.CloseDialog(gameObject);
    }
    #region Unity Overrides

    public void Awake()
    {
        _isShownInThisIteration = true;
        // Registration leads to RestoreFromBlobData, which sets isBlobLoaded.
        SVGameManager.Instance.RegisterComponentForUserBlob(this, null, false);
        SVEntityChunkManager.LoadAddedEntitiesComplete += OnEntitiesLoaded;
    }

    void OnDestroy()
    {
        // Clears Instance even when this object was not the registered one.
        Instance = null;
        SVEntityChunkManager.LoadAddedEntitiesComplete -= OnEntitiesLoaded;
    }

    #endregion

    #region IUserBlobCallbacks2

  
    public BlobSaveDictionary GetBlobDataToSave()
    {
        BlobSaveDictionary blobData = new BlobSaveDictionary();
        blobData.Add("_isBoostActive",_isBoostActive);
        blobData.Add("_isBoostEnabled", _isBoostEnabled);
        blobData.Add("lastPopupShownTime", _lastPopupShownTime);
        blobData.Add("timeLeftForActivatedBoost",timeLeftForActivatedBoost);
        blobData.Add("timeLeftForBoost" ,timeLeftForBoost);
        blobData.Add("timeToNextIteration" ,timeToNextIteration);
        blobData.Add("previousState" ,previousState);
        blobData.Add("_isRepeating" ,_isRepeating);
        blobData.Add("lastLevelUpTime" ,lastLevelUpTime);
        blobData.Add("hasPurchasedInThisStreak", hasPurchasedInThisStreak);
        blobData.Add("_isMotdShown", _isMotdShown);
        blobData.Add("_isInitialized", _isInitialized);
        blobData.Add("FrequencyOfConsecutiveUnpurchasedStreak", FrequencyOfConsecutiveUnpurchasedStreak);
        return blobData;
    }



    /// <summary>
    /// Missing keys fall back to defaults, so older saves load as a fresh, never-started state.
    /// </summary>
    public void RestoreFromBlobData(Dictionary<string, object> blobData)
    {
        _isBoostActive = blobData.GetOrDefault<bool>("_isBoostActive", false);
        _isBoostEnabled = blobData.GetOrDefault<bool>("_isBoostEnabled", false);
        _lastPopupShownTime = blobData.GetOrDefault<long>("lastPopupShownTime", 0);
        timeLeftForActivatedBoost = blobData.GetOrDefault<long>("timeLeftForActivatedBoost", 0);
        timeLeftForBoost = blobData.GetOrDefault<long>("timeLeftForBoost", 0);
        timeToNextIteration = blobData.GetOrDefault<long>("timeToNextIteration", 0);
        previousState = blobData.GetOrDefault<bool>("previousState", false);
        _isRepeating = blobData.GetOrDefault<bool>("_isRepeating", false);
        lastLevelUpTime = blobData.GetOrDefault<long>("lastLevelUpTime", 0);
        hasPurchasedInThisStreak = blobData.GetOrDefault<bool>("hasPurchasedInThisStreak", false);
        _isMotdShown = blobData.GetOrDefault<bool>("_isMotdShown", false);
        _isInitialized = blobData.GetOrDefault<bool>("_isInitialized", false);
        FrequencyOfConsecutiveUnpurchasedStreak = blobData.GetOrDefault<int>("FrequencyOfConsecutiveUnpurchasedStreak", 0); 
        isBlobLoaded = true;
        // Restarts the in-game boost after load; it runs with the full 12 hours, not the time
        // remaining.
        if (IsFeatureEnabled() && _isBoostActive)
            ActivateBoost();
    }

    /// <summary>
    /// Syncs the next iteration time to server time if enough time has passed since the last activation of Boost
    /// </summary>
    /// <param name="levelManager"></param>
    public void SyncNextIterationTime(SVLevelManager levelManager)
    {
        //Check for timers expiry
         EvaluateTimeLeftForBoostBuildable();
         EvaluateTimeLeftForActivatedBoost();
        //Sync
        if ((levelManager.Level >= 8 && levelManager.Level <= 15) &&
            (NetStatus.ServerTime - lastLevelUpTime) >= 4 * 24 * 60 * 60)
            timeToNextIteration = NetStatus.ServerTime;
    }

    /// <summary>
    /// Sync Last Level up time to the server time when user has levelled up
    /// </summary>
    public void SyncLastLevelUpTime()
    {
        lastLevelUpTime = NetStatus.ServerTime;
    }

    /// <summary>
    /// Check for Deduction After Activation of Booster through Gem
    /// </summary>
    public void OnGemSpendActivate(Action OnActivation)
    {
        string hardCurrency = GameProtoDatabase.GetHardCostCurrencyName();
        SVInventory inventoryToCheck = InventoryHelper.Currency;

        // If gems are short, a buy-more-gems prompt is raised and nothing is deducted.
        if (inventoryToCheck.GetCount(hardCurrency) < GemAmount)
        {
            // This should trigger an alert to buy more gems
            SVEngineNotifications.RaiseNeedMorePremiumCurrency(
              "xp_boost", "DELIVERY_STAT",
              GemAmount, null);
        }
        else
        {
            InventoryHelper.ConfirmCurrencyDeduction(
             hardCurrency, GemAmount, inventoryToCheck, "xp_boost", () =>
             {
                 StatManager.Instance.TrackEconomy(
                       (long)GemAmount, "key", "outflow", "animal_xp_boost");
                 // Deduction and activation happen only inside the confirmation callback.
                 inventoryToCheck.Remove(hardCurrency, GemAmount, "xp_boost", "DELIVERY_STAT");
                 if (OnActivation != null)
                     OnActivation();
             }, null);
        }
    }

    public void ActivateBoost()
    {
        //Start Boost
        if (IsFeatureReady())
        {
            // 86400/2 = 43200 seconds, which matches InitActivatedBoostTimer.
            BoostManager.ActivateBoost("Animal_XP_2X_Boost", NetStatus.ServerTime,86400/2, 0); //Duration should be 12hrs
            activeBoost = BoostManager.GetActiveBoostById("Animal_XP_2X_Boost");
        }
    }
    public void ReActivateBoost()
    {
        // The null check on activeBoost stops it from creating a duplicate boost while one is
        // still held.
        if (_isBoostActive && activeBoost == null && IsFeatureReady())
        {
            //Start Boost
            BoostManager.ActivateBoost("Animal_XP_2X_Boost", NetStatus.ServerTime, 
                (int)GetTimeLeftForBoostActiveState(), 0);
            activeBoost = BoostManager.GetActiveBoostById("Animal_XP_2X_Boost");
        }
    }
    #endregion

    #endregion
    #region Variables
    //Externally Accessible variables; convey WHOLE INFORMATION ABOUT THE FEATURE
    public static AnimalXPBoostManager Instance = null; //Will be used wherever we want to know any info about experiment
    public long timeLeftForBoost;
    public long timeLeftForActivatedBoost;
    private long _lastPopupShownTime;

    #endregion
    #region Unity Internal Variables
    /// <summary>
    /// tells whether boost is active pr not
    /// </summary>
    private bool _isBoostActive;
    /// <summary>
    /// Will tell us if Feature is enabled on top of level and Experiement conditions
    /// </summary>
    private bool _isBoostEnabled;
    /// <summary>
    /// tells whether boost has been activated before
    /// </summary>
    private bool _isRepeating;
    /// <summary>
    /// Time for the next iteration of the Boost 
    /// </summary>
    private long timeToNextIteration;
    /// <summary>
    /// Time for the last level up
    /// </summary>
    private long lastLevelUpTime;
    /// <summary>
    /// Indicates whether this user has ever brought lured in by this experiment once
    /// </summary>
    public bool hasPurchasedInThisStreak;//Will filp with new streak and will be used to evaluate the deactivation of the experience
    /// <summary>
    /// Indicates whether the AnimalXPBoost MOTD has been shown
    /// </summary>
    private bool _isMotdShown;
    /// <summary>
    /// Indicates whether the Feature has been evaluated until now
    /// </summary>
    private static bool _isInitialized;//This prevents evaluating the Feature for more than once because of changing scenes
    /// <summary>
    /// Number of consecutive iterations that ended without a purchase
    /// </summary>
    private int FrequencyOfConsecutiveUnpurchasedStreak;
    #endregion

    #region Local Member Variables
    bool isBlobLoaded;
    bool _isShownInThisIteration;
    #endregion

    private Boost activeBoost;//Current active boost instance for XP
    private bool previousState;
}
