/*
 * Drives one order slot on the V2 leaderboard event's orderboard, extending the shared order
 * detail view model with event behaviour. Delivery goes through OrderboardManager with callbacks
 * that grant pending rewards and bump the stage's timed-order counter. For timed orders, those
 * callbacks also activate the event's event-points boost unless a stronger event boost is already
 * active. Skips and forced refreshes add stat tracking and the event manager's order callback.
 * Start subscribes to static boost and resource notifications plus this object's own
 * PropertyChanged, and OnDestroy removes them.
 */
using System.Collections.Generic;
using Wellezo.Core.Util;
using System.Linq;
using Legacy.Wellezo.Dravalin.ZLocalization;

/// <summary>
/// Offer slot V2 view model.
/// </summary>
public class LeaderboardEventV2_OfferSlotViewModel : OrderDetailViewModel
{
    // Constructors.
    public LeaderboardEventV2_OfferSlotViewModel()
    {
    }

    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        base.Initialize(parent, models);
    }

    public void Start()
    {
        SubscribeToEvents();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        UnsubscribeFromEvents();
    }

    public override void SubscribeToEvents()
    {
        // These are static events, so the handlers stay attached until OnDestroy runs
        // UnsubscribeFromEvents.
        BoostManager.OnBoostActivated += OnBoostActivated;
        BoostManager.OnBoostExpired += OnBoostExpired;
        SVEngineNotifications.ResourceChanged += OnResourceChanged;
        PropertyChanged += OnPropertyChanged;
    }

    public override void UnsubscribeFromEvents()
    {
        BoostManager.OnBoostActivated -= OnBoostActivated;
        BoostManager.OnBoostExpired -= OnBoostExpired;
        SVEngineNotifications.ResourceChanged -= OnResourceChanged;
        PropertyChanged -= OnPropertyChanged;
    }
    
    virtual protected void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        string propertyName = e.PropertyName;
    }

    protected void OnResourceChanged(string inventory, string item, int amount, int delta, bool updateHud = true)
    {
        // We are checking for Task items delta change to determine task completion
        if (inventory != "currency") return;

        bool isTaskUpdate = false;
        if(_selectedModel.CurrentOrder.Tasks != null && _selectedModel.CurrentOrder.Tasks.Count > 0)
        {
            for(int ctr = 0; ctr < _selectedModel.CurrentOrder.Tasks.Count; ctr++)
            {
                if(_selectedModel.CurrentOrder.Tasks[ctr].ItemId == item)
                {
                    isTaskUpdate = true;
                }
                
            }
        }

        if(isTaskUpdate == false)
        {
            return;
        }
    }

    /// <summary>
    /// Activation changes which boost is shown, so its id, percent and icon are refreshed along
    /// with the active flag. Expiry refreshes only the flag.
    /// </summary>
    private void OnBoostActivated(Boost boost)
    {
        NotifyPropertyChanged("isBoostActive");
        NotifyPropertyChanged("getActiveBoostId");
        NotifyPropertyChanged("getActiveBoostPercent");
        NotifyPropertyChanged("getActiveBoostIcon");
    }

    private void OnBoostExpired(Boost boost)
    {
        NotifyPropertyChanged("isBoostActive");
    }

    protected override void OnDelivered()
    {
        // Pending rewards are granted silently before the base delivery handling runs.
        OrderboardManager.Instance.GrantPendingRewardsSilently(_orderboardId, false, null);
        base.OnDelivered();
    }

    public override void TryDeliveringOrder()
    {
        if(_selectedModel != null)
        {            
            // Both trailing callbacks receive the order. The first one, defined below, updates the
            // event's boost state; the second belongs to the event manager.
            OrderboardManager.Instance.TryBuythroughOrder(_orderboardId, _selectedModel.Index, OnDelivered, OORPrefab,
                EnableBoost50AndIncrementThresholdForTimedOrderGeneration,
                LeaderboardEventV2Manager.Instance.OverrideRushTimeStampAndAssignBoost50DurationAndTrackOrder);
        }
    }
    /// <summary>
    /// Counts every delivery toward the stage's timed-order threshold. Then, only for a timed order
    /// of an event with a non-empty ID, it offers the boost for the order's boost50Duration,
    /// weighed against the boosts already active in that event's group.
    /// </summary>
    public void EnableBoost50AndIncrementThresholdForTimedOrderGeneration(Order order){
        if(LeaderboardEventV2Manager.Instance != null)
            {
                LeaderboardEventV2Manager.EventContext context = LeaderboardEventV2Manager.Instance.GetContext();
                if(context != null)
                {
                    if(context.CurrentStageData != null ){
                        //increment counter for timed order generation
                        context.CurrentStageData.thresholdCountForTimedOrders++;
                    }
                    if(order.IsTimedOrder == true && string.IsNullOrEmpty(context.ID) == false){
                        List<Boost> activeBoosts = BoostManager.GetActiveBoostsByGroupId(context.ID);
                        int durationToOverride2 = order.boost50Duration;
                        GrantOneAndaHalfBoost(durationToOverride2,activeBoosts,context.ID);
                    }
                }
            }
    }
    private void GrantOneAndaHalfBoost(int durationToOverride,List<Boost> boosts,string eventId){
        // A duration of zero or less grants nothing. With no active boosts in the group, the
        // event-points boost starts at server-authoritative time for the given duration, and a
        // doober flies toward the bonus target.
        if(durationToOverride > 0){
            if(boosts != null && boosts.Count > 0){
                GrantOneAndAHalfBoostIfActiveBoostsAlreadyExist(boosts,eventId,durationToOverride);                
            }
            else{
                ProtoBoost oneAndaHalfBoost = BoostManager.GetProtoBoostByID(eventId + "_Boost_EventPoints_50");
                BoostManager.ActivateBoost(oneAndaHalfBoost.id, NetStatus.GetServerAuthoritativeTime("boosts"),durationToOverride,0);
                DooberOneAndaHalfBoost(oneAndaHalfBoost);
            }
        }
    }
    private void DooberOneAndaHalfBoost(ProtoBoost protoBoost){
        WaterfallMinigameManager.SprayUIDoober(protoBoost.consumableItemId,1,gameObject.transform.position,"DooberTargetForBonus1.5",false,1);
    }
    private void GrantOneAndAHalfBoostIfActiveBoostsAlreadyExist(List<Boost> boosts,string eventId,int durationToOverride){
        // Sorts the passed list in place by boost amount, largest first because y is compared to
        // x, so index 0 is the strongest active boost. The caller guarantees the list is
        // non-empty.
        boosts.Sort(delegate(Boost x, Boost y) {
            return EventV2PurchaseManager.GetAmountOfProtoBoost(SVProtoDatabase.GetDataByTypeAndId<ProtoBoost>(y.id)).CompareTo(EventV2PurchaseManager.GetAmountOfProtoBoost(SVProtoDatabase.GetDataByTypeAndId<ProtoBoost>(x.id)));
        });
        Boost activeHighest = boosts[0];
        ProtoBoost oneAndaHalfBoost = BoostManager.GetProtoBoostByID(eventId + "_Boost_EventPoints_50");
        // The comparison is strictly greater. With active amounts 5 and 2 the highest is 5, so the
        // new boost starts only if its amount exceeds 5; an equal amount grants nothing.
        if(EventV2PurchaseManager.GetAmountOfProtoBoost(oneAndaHalfBoost) > EventV2PurchaseManager.GetAmountOfProtoBoost(SVProtoDatabase.GetDataByTypeAndId<ProtoBoost>(activeHighest.id))){
            BoostManager.ActivateBoost(oneAndaHalfBoost.id, NetStatus.GetServerAuthoritativeTime("boosts"),durationToOverride,0);
            DooberOneAndaHalfBoost(oneAndaHalfBoost);
        }
    }
    public override void TrashOrder()
    {
        // Timed skips record the label TIMED and the order's boost duration, while other skips
        // record a count of 1. Both read the first present item, so the order needs at least one.
        if(_selectedModel.CurrentOrder.IsTimedOrder == true){
            StatManager.Instance.TrackCount("game_actions", "orderboards", _orderboardId, "skip_order", _selectedModel.PresentItems.ElementAt(0), "TIMED", _selectedModel.CurrentOrder.boost50Duration);
        }else{
            StatManager.Instance.TrackCount("game_actions", "orderboards", _orderboardId, "skip_order", _selectedModel.PresentItems.ElementAt(0), 1);
        }
        base.TrashOrder();
    }

    public override void ForceRefresh()
    {
        // Force a new order
        if (SkipTimeLeft > 0f)
        {
            OrderboardManager.Instance.ForceRefreshSkippedOrder(_orderboardId, _selectedModel.Index, (int)SkipTimeLeft,null,
                LeaderboardEventV2Manager.Instance.OverrideRushTimeStampAndAssignBoost50DurationAndTrackOrder);
            NotifyPropertyChanged(SKIPPED_PROPERTY);
        }
    }
    /// <summary>
    /// Polled every second because the cost depends on the shrinking SkipTimeLeft.
    /// </summary>
    [Observe(ObserveFrequency.Second)]
    public int EventSkipHardCurrencyCost
    {
        get
        {
            return OrderboardManager.Instance.GetSkipRefreshCost((int)SkipTimeLeft, true);
        }
    }
    
    public bool IsTimedOrder
    {
        get{
            // Looks the order up in the manager on each read instead of using the cached
            // CurrentOrder.
            return OrderboardManager.Instance.GetSpecificOrder(_orderboardId, _selectedModel.Index).IsTimedOrder;
        }
    }
    /// <summary>
    /// Declared with new, so it hides rather than overrides the base member; code holding the base
    /// type still reads the base version.
    /// </summary>
    new public string getOneAndAHalfBoostDurationOnOrderCompletion
    {
        get { return SVTime.SecondsAsFormattedString(_selectedModel.CurrentOrder.boost50Duration, int.MaxValue, "dhms%"); }
    }
    new public string getOneAndAHalfBoostTitle
    {
        get { 
            LeaderboardEventV2Manager.EventContext LeaderboardContext = LeaderboardEventV2Manager.Instance.GetContext();	
            // The title key is the event ID plus a fixed suffix, looked up in the Dialogs table.
            return ZLoc.T2("Dialogs", LeaderboardContext.ID + "_Boost1.5x_OrderTooltip_Title", new object[0]);
        }
    }
}
