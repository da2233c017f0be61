/*
 * Backs the leaderboard tab of a V2 leaderboard event. It takes the event context, caches the
 * context's current stage, and exposes that stage's world and friend rankings, member count,
 * player position, tier, phase name and countdowns as bindable properties. Initialize must run
 * before Start, because Start subscribes to the stage's events only when a stage was cached. Stage
 * events and the per-second UI timer drive NotifyPropertyChanged calls. The timer handler also
 * closes the open EventV2_GEM_MainViewModel dialog once the relevant countdown reaches zero.
 */
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.LeaderboardsV2Model;
using Legacy.Wellezo.Dravalin.ZLocalization;

public class LeaderboardEventV2_LeaderboardTabViewModel : ViewModelBase
{
    // Private fields
    private LeaderboardEventV2Manager.EventContext _eventContext;
    /// <summary>
    /// Captured once in Initialize, and most properties read this field. The stage-expiry countdown
    /// instead reads the context's current stage anew on each call.
    /// </summary>
    private LeaderboardStage stage;

    // Constructor
    public LeaderboardEventV2_LeaderboardTabViewModel()
    {
    }

    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        base.Initialize(parent, models);

        // Validate our input arguments
        if (models.Length != 1 || !(models[0] is IEventTypeV2Context))
        {
            LogError("Wrong argument types");
            return;
        }

        // The check above accepts any IEventTypeV2Context, but this as-cast yields null unless the
        // model is this manager's EventContext. In that case stage stays null and
        // UpdateCachedMembers returns at once.
        _eventContext = models[0] as LeaderboardEventV2Manager.EventContext;
        if (_eventContext != null)
        {
            stage = _eventContext.CurrentStageData;
            if (stage != null)
                stage.ExpireCachedData();
        }
        UpdateCachedMembers (true);
    }

    /// <summary>
    /// Collects the IDs of ranked players in either leaderboard whom SocialManager does not know as
    /// friends, without duplicates, and requests their game data. For example, world [A, B] and
    /// friends [B, C] with only C known yields toFetch [A, B].
    /// </summary>
    private void UpdateCachedMembers(bool addMissing)
    {
        if (stage == null)
            return;

        List<string> toFetch = new List<string> ();

        if (stage.worldLeaderboard != null)
        {
            foreach (LeaderboardPlayerData player in stage.worldLeaderboard)
            {
                Friend friend = SocialManager.Instance.GetFriendByPID (player.PlayerId, false);
                if (friend == null && !toFetch.Contains (player.PlayerId))
                    toFetch.Add (player.PlayerId);
            }
        }

        if (stage.friendLeaderboard != null)
        {
            foreach (LeaderboardPlayerData player in stage.friendLeaderboard)
            {
                Friend friend = SocialManager.Instance.GetFriendByPID (player.PlayerId, false);
                if (friend == null && !toFetch.Contains (player.PlayerId))
                    toFetch.Add (player.PlayerId);
            }
        }

        // Attempt to feed all missing players and refresh.
        if (addMissing && toFetch.Count > 0)
        {
            // The completion callback re-runs this method with addMissing false, so the second
            // pass refreshes bindings but never issues another request.
            SocialManager.Instance.GetGameDataForFriends (toFetch, () => UpdateCachedMembers(false), null, true);
        }

        // Runs on every pass, including the first one before the fetch completes, so rows render
        // at once and refresh again when the data arrives.
        NotifyAllPropertiesChanged ();
    }


    // Public methods

    public void Start()
    {
        SubscribeToEvents();
    }

    public override void SubscribeToEvents()
    {
        // Handlers, including the static UI timer, are attached only when a stage was cached.
        // UnsubscribeFromEvents repeats the same check so that adds and removes stay balanced.
        if (stage != null)
        {
            stage.OnWorldLeaderboardInitialized += OnWorldLeaderboardInitialized;
            stage.OnFriendLeaderboardInitialized += OnFriendLeaderboardInitialized;
            stage.OnLeaderboardDataUpdated += OnLeaderboardDataUpdated;
            SVGameNotifications.UITimerUpdate += OnUITimerUpdated;
        }
    }

    public override void UnsubscribeFromEvents()
    {
        if (stage != null)
        {
            stage.OnWorldLeaderboardInitialized -= OnWorldLeaderboardInitialized;
            stage.OnFriendLeaderboardInitialized -= OnFriendLeaderboardInitialized;
            stage.OnLeaderboardDataUpdated -= OnLeaderboardDataUpdated;
            SVGameNotifications.UITimerUpdate -= OnUITimerUpdated;
        }
    }

    /// <summary>
    /// Each tick pushes the countdown and closes the main event dialog when the active countdown
    /// runs out. Outside cooldown that is the stage expiry; during cooldown it is the next stage
    /// start.
    /// </summary>
    protected virtual void OnUITimerUpdated()
    {
        NotifyPropertyChanged("getSecondsLeftTillStageExpires");
        if(isCoolDownStage == false){
            if(getSecondsLeftTillStageExpires <= 0){
                EventV2_GEM_MainViewModel dialog = SVUIManager.Instance.GetOpenDialogByType<EventV2_GEM_MainViewModel>();		
                if (dialog != null)	SVUIManager.Instance.CloseDialog(dialog.gameObject, false);	
            }
        }else{
            if(getSecondsLeftTillNextStageStarts <= 0){
                EventV2_GEM_MainViewModel dialog = SVUIManager.Instance.GetOpenDialogByType<EventV2_GEM_MainViewModel>();		
                if (dialog != null)	SVUIManager.Instance.CloseDialog(dialog.gameObject, false);	
            }         
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Detaches from the stage events and the static timer so they stop calling into this
        // destroyed view model.
        UnsubscribeFromEvents();
    }

    /// <summary>
    /// Update leaderboard relevant fields when data is reset
    /// </summary>
    void OnWorldLeaderboardInitialized()
    {
        NotifyPropertyChanged("isMemberCountZero");
        NotifyPropertyChanged("getWorldleaderboardPlayerDataInfo");
        NotifyPropertyChanged("getPlayerPosition");
        NotifyPropertyChanged("getMemberCount");
    }

    /// <summary>
    /// Refresh friend leaderboard
    /// </summary>
    void OnFriendLeaderboardInitialized()
    {
        NotifyPropertyChanged("getFriendleaderboardPlayerDataInfo");
    }

    /// <summary>
    /// Refresh all the leaderboards when scores have updated
    /// </summary>
    void OnLeaderboardDataUpdated()
    {
        NotifyPropertyChanged("isMemberCountZero");
        NotifyPropertyChanged("getWorldleaderboardPlayerDataInfo");
        NotifyPropertyChanged("getPlayerPosition");
        NotifyPropertyChanged("getMemberCount");
        NotifyPropertyChanged("getFriendleaderboardPlayerDataInfo");
    }

    [Observe(ObserveFrequency.Second)]
    public long getSecondsLeftTillStageExpires
    {
        get
        {
            if (_eventContext != null)
            {
                // Reads the context's stage afresh rather than the cached field. With endTime 1000
                // and a current time of 940 this returns 60; after time 1000, the Max clamps the
                // result to 0.
                LeaderboardStage stage = _eventContext.CurrentStageData;
                if (stage != null)
                {
                    return System.Math.Max(0L, stage.endTime - SVTime.CurrentUnix());
                }
            }
            return 0L;
        }
    }

    [Observe(ObserveFrequency.Second)]
    public long getSecondsLeftTillNextStageStarts
    {
        get
        {
            if (_eventContext != null)
            {
                // Returns the raw value of GetNextStageStartTime, cast to long. The timer handler
                // closes the dialog once this value is zero or less.
                return (long)_eventContext.GetNextStageStartTime();
            }
            return 0L;
        }
    }
    public bool isCoolDownStage
    {
        get
        {
            // Cooldown period state data
            EventTypeV2Manager eventManager = _eventContext.manager;
            if (eventManager == null){
                return false;
            }
            // True only while the event manager's current state is the cooldown state. A null
            // manager counts as not cooling down.
            if (eventManager.GetState() is LeaderboardEventV2CoolDownState)
            {
                return true;
            }
            return false;
        }
    }

    public IEventTypeV2Context getEventContext
    {
        get
        {
            return _eventContext;
        }
    }

    public bool isMemberCountZero
    {
        get
        {
            if (stage == null)
                return true;

            // A cardinality of zero or below counts as empty, just like a missing stage.
            return (stage.cardinality <= 0);
        }
    }

    public LeaderboardPlayerData[] getFriendleaderboardPlayerDataInfo
    {
        get
        {
            // Returns null, not an empty array, when the stage or its friend list is missing.
            if (stage == null || stage.friendLeaderboard == null) 
                return null;
            
            return stage.friendLeaderboard.ToArray();
        }
    }

    public LeaderboardPlayerData[] getWorldleaderboardPlayerDataInfo
    {
        get
        {
            if (stage == null || stage.worldLeaderboard == null)
                return null;

            return stage.worldLeaderboard.ToArray();
        }
    }

    public int getMemberCount
    {
        get
        {
            return (stage != null ? stage.cardinality : 0);
        }
    }

    public string getTier
    {
        get
        {
            return stage.tier;
        }
    }

    public int getPlayerPosition
    {
        get 
        {
            // rank is zero-based, so rank 0 shows as position 1. A result of 0 means there is no
            // stage.
            return (stage != null ? (stage.rank + 1) : 0);
        }
    }

    public string getEventPointIcon
    {
        get
        {
            // Resolves the icon through the stage's inventory point key in the proto database. Any
            // missing link along the way yields an empty string.
            if(stage != null)
            {
                string inventoryKey = stage.protoData.inventoryPointKey;
                if(string.IsNullOrEmpty(inventoryKey) == false)
                {
                    ProtoInventoryItem itemData = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(inventoryKey);
                    if(itemData != null)
                    {
                        return itemData.Icon;
                    }
                }
            }

            return string.Empty;
        }
    }

    public string getPhaseName
    {
        get
        {
            if(stage != null)
            {
                // The localization key is the stage proto id followed by "_name", looked up in the
                // Dialogs table.
                return ZLoc.T("Dialogs", stage.protoData.id + "_name", null);
            }
            return string.Empty;
        }
    }

}
