/*
 * Runs the cruise ship feature as a MonoBehaviour singleton. It keeps a cache of available visitor
 * orders and quests, built from alliance market entities, and sends claim, skip, trash, complete
 * and generate requests to LambdaService.CruiseShip. On success it updates the shared
 * CruiseShipContext and current cruise, then raises static events for listeners. A SolidMachine
 * built in Awake moves the feature through not-started, cooldown, intro, active, rewards,
 * leaderboard rewards and cleanup. Awake must create the machine and context before Initialize
 * runs, and the machine only starts once InitializeDAO fires after entity loading. Milestone,
 * leaderboard and league rewards are first calculated into lists and granted later, and machine
 * state, flags and final rewards go to and from the user blob.
 */
using System;
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.FireLog;
using UnityEngine;
using Legacy.Wellezo.Dravalin.UtilsB;
using Legacy.Wellezo.Dravalin.ZLocalization;
using Legacy.Wellezo.Dravalin.ProtoData.Schema.CruiseShip;
using Legacy.Wellezo.Dravalin.MarketV2Entity;
using Legacy.Wellezo.Dravalin.MarketV2Model;
using Legacy.Wellezo.Dravalin.LambdaModel;
using Legacy.Wellezo.Dravalin.ProtoData;
using Legacy.Wellezo.Dravalin.UtilsB.Webplayer;
using Legacy.Wellezo.Dravalin.ProtoData.Schema.RealLeague;
using Wellezo.Entities.AssetTable;
using Solid.State;

public class CruiseShipManager : MonoBehaviour, IUserBlobCallbacks2
{
    public const string TRASH_ORDER_FLAG_CONFIRM = "cruiseship_trash_confirm";
    public const string COLLECT_EXCURSION_REWARD_FLAG_CONFIRM = "cruiseship_excursion_reward";
    public const string CREATE_ORDERS_DELAY_TIME_SETTING = "CruiseShipCreateOrdersDelay";

    /// <summary>
    /// Caps how many market orders InitializeOrderModels turns into models. The FTUE order builder
    /// also uses this value, 20, as the coin and xp reward quantity.
    /// </summary>
    public const int MAX_ORDERS = 20;
    /// <summary>
    /// Caps quest models in InitializeOrderModels separately from MAX_ORDERS, so a full rebuild can
    /// hold up to 26 entries (20 orders plus 6 quests) in the shared cache.
    /// </summary>
    public const int MAX_QUESTS = 6;

    //set of delegates that will be triggered upon OrderData updates (Fetch)
    public static event Action FetchedOrders;
    /// <summary>
    /// Holds available orders and quests together, keyed by OrderId. InitializeOrderModels rebuilds
    /// it, the NewTrade handler upserts into it, and successful claims and skips remove from it.
    /// Claimed orders are tracked in the current cruise's CurrentClaimedOrders instead.
    /// </summary>
    private Dictionary<string, CruiseShipOrderModel> _cruiseshipOrders = new Dictionary<string, CruiseShipOrderModel>(0);
    public Dictionary<string, CruiseShipOrderModel> CruiseShipOrders
    {
        get { return _cruiseshipOrders; }
    }
    public static event Action<string> NewOrder;
    public static event Action<string> ClaimedOrder;
    public static event Action<string> FtueClaimedOrder;
    public static event Action<string> SkippedOrder;
    public static event Action<string> TrashedOrder;
    public static event Action<string> CompletedOrder;
    /// <summary>
    /// Reads the context's visitor slot count and returns 0 while no context exists.
    /// </summary>
    public int NumAvailableOrderSlots
    {
        get
        {
            return MyContext != null ? MyContext.NumVisitorSlots : 0;
        }
    }

    /// <summary>
    /// Falls back to 0 when either the context or its proto data is missing.
    /// </summary>
    public int MaxOrderSlots
    {
        get
        {
            return MyContext != null && MyContext.MyData != null ? MyContext.MyData.maxNumOrderSlots : 0;
        }
    }

    public List<MarketV2EntityCruiseShipOrder> CruiseShipOrderMarketEntities
    {
        get { return _cruiseshipOrderMarketEntities; }
    }

    public List<MarketV2EntityCruiseShipQuest> CruiseShipQuestMarketEntities
    {
        get { return _cruiseshipQuestMarketEntities; }
    }

    /// <summary>
    /// Filtered market entity lists that GetAllianceMarketOrders refills and InitializeOrderModels
    /// reads. They are also cleared on resume in the active state and when an excursion ends with
    /// no active excursion.
    /// </summary>
    private List<MarketV2EntityCruiseShipOrder> _cruiseshipOrderMarketEntities = new List<MarketV2EntityCruiseShipOrder>(0);
    private List<MarketV2EntityCruiseShipQuest> _cruiseshipQuestMarketEntities = new List<MarketV2EntityCruiseShipQuest>(0);
    private TimestampTimer _excursionEndTimer;
    /// <summary>
    /// Lazily built cache behind FtueOrders. Null means the placeholder orders have not been
    /// generated yet.
    /// </summary>
    private List<CruiseShipOrderModel> _ftueOrders = null;
    /// <summary>
    /// Cruise phase machine created by SetUpMachine during Awake. Most members dereference it
    /// without a null check, so they assume Awake has run.
    /// </summary>
    private SolidMachine<CruiseShipTrigger> _machine;
    private bool _hasFiredSessionStat;

    /// <summary>
    /// Handles a full market refresh. The filtered entity lists are reloaded first and the models
    /// are rebuilt from them second; swapping the two calls would build models from the previous
    /// refresh's lists.
    /// </summary>
    private void AllianceMarketV2Manager_Refreshed()
    {
        GetAllianceMarketOrders();
        InitializeOrderModels(CruiseShipOrderMarketEntities, CruiseShipQuestMarketEntities);
    }

    /// <summary>
    /// Applies one new market trade incrementally, without a full rebuild. Orders are always
    /// upserted, while quests are upserted only once V2 has started. Any other entity type leaves
    /// orderModel null, so NewOrder does not fire. Unlike InitializeOrderModels, no MAX_ORDERS or
    /// MAX_QUESTS cap applies here, so the cache can grow past them.
    /// </summary>
    private void AllianceMarketV2Manager_NewTrade(MarketV2EntityType entityType, MarketV2EntityBase entity)
    {
        CruiseShipOrderModel orderModel = null;
        if (entityType == MarketV2EntityType.CruiseShipOrder)
        {
            orderModel = new CruiseShipOrderModel(entity as MarketV2EntityCruiseShipOrder);
            Log("New Trade Item- {0}", orderModel.OrderId);
            string key = orderModel.OrderId;
            // Upsert: a repeated OrderId replaces the older model instead of throwing from
            // Dictionary.Add.
            if (!_cruiseshipOrders.ContainsKey(key))
            {
                _cruiseshipOrders.Add(key, orderModel);
            }
            else
            {
                _cruiseshipOrders[key] = orderModel;
            }
        }
        else if (entityType == MarketV2EntityType.CruiseShipQuest && HasStartedCruiseV2)
        {
            orderModel = new CruiseShipOrderModel(entity as MarketV2EntityCruiseShipQuest);
            Log("New Trade Item- {0}", orderModel.OrderId);
            string key = orderModel.OrderId;
            if (!_cruiseshipOrders.ContainsKey(key))
            {
                _cruiseshipOrders.Add(key, orderModel);
            }
            else
            {
                _cruiseshipOrders[key] = orderModel;
            }
        }

        // NewOrder fires only when a model was actually built and at least one listener is
        // attached.
        if (orderModel != null && NewOrder != null)
        {
            NewOrder(orderModel.OrderId);
        }
    }

    /// <summary>
    /// Rebuilds the filtered entity lists from the market manager, keeping only entities whose
    /// IsValid returns true. Without V2 the quest list is left as it was rather than cleared.
    /// </summary>
    public void GetAllianceMarketOrders()
    {
        Log("AllianceMarketV2Manager_Refreshed - getting our orders");

        CruiseShipOrderMarketEntities.Clear();
        foreach (MarketV2EntityCruiseShipOrder entity in AllianceMarketV2Manager.Instance.GetEntities<MarketV2EntityCruiseShipOrder>(MarketV2EntityType.CruiseShipOrder))
        {
            if (entity.IsValid())
            {
                CruiseShipOrderMarketEntities.Add(entity);
            }
        }

        if (HasStartedCruiseV2)
        {
            CruiseShipQuestMarketEntities.Clear();
            foreach (MarketV2EntityCruiseShipQuest entity in AllianceMarketV2Manager.Instance.GetEntities<MarketV2EntityCruiseShipQuest>(MarketV2EntityType.CruiseShipQuest))
            {
                if (entity.IsValid())
                {
                    CruiseShipQuestMarketEntities.Add(entity);
                }
            }
        }
    }

    /// <summary>
    /// Asks the server to generate numOrders orders and numQuests quests for the current cruise id
    /// held by the DAO. This needs _shipDAO, which InitializeDAO creates. Local caches are not
    /// touched here; the callback receives the raw response.
    /// </summary>
    public void CreateAllianceMarketOrders(int numOrders, int numQuests, Action<LambdaService.CallbackArgs<GenericDataModel>> callback)
    {
        LambdaService.CruiseShip.GenerateMoreOrders(_shipDAO.CurrentCruiseID, numOrders, numQuests, delegate(LambdaService.CallbackArgs<GenericDataModel> response)
        {
            Log("Create orders finished with result: {0}", response.Result);

            if (callback != null)
            {
                callback(response);
            }
        });
    }

    /// <summary>
    /// Copies the values into a list and returns the first one in the dictionary's enumeration
    /// order. Returns null when there are no orders.
    /// </summary>
    public CruiseShipOrderModel GetTopOrder()
    {
        if (_cruiseshipOrders != null && _cruiseshipOrders.Count > 0)
        {
            List<CruiseShipOrderModel> orders = new List<CruiseShipOrderModel>(_cruiseshipOrders.Count);
            orders.AddRange(_cruiseshipOrders.Values);
            return orders[0];
        }
        return null;
    }

    /// <summary>
    /// Claims an FTUE placeholder order entirely on the client, with no server call. An
    /// out-of-slots dialog stops the claim, and in that case the callback is never invoked.
    /// </summary>
    public void ClaimOrder_FTUE(CruiseShipOrderModel order, Action callback)
    {
        if (!MyContext.HasAvailableSlot())
        {
            var dialog = SVGenericMultifunctionDialog.OpenLocalized("CruiseShip_OutOfSlots_title", "CruiseShip_OutOfSlots_description", new[] { "Okay" });
            dialog.DismissOnAnyButton = true;
            return;
        }

        // Removing the order from the cached FtueOrders list keeps it from being offered again. If
        // the cache is still unbuilt, the getter builds it first.
        FtueOrders.Remove(order);

        // Only order entities are closed and given the player as buyer. A quest entity casts to
        // null here, so its market state is left alone and null is passed to AssignToSlot_FTUE.
        var ftueEntity = (order.GetMarketEntity() as MarketV2EntityCruiseShipOrder);
        if (ftueEntity != null)
        {
            ftueEntity.ParentItem.State = MarketV2ItemState.CLOSED;
            ftueEntity.ParentItem.BuyerId = WellezoConvert.ToStringInvariant(SVGameManager.PlayerID);
        }

        var assignedSlot = MyContext.AssignToSlot_FTUE(ftueEntity);

        if (callback != null)
            callback();

        if (FtueClaimedOrder != null)
            FtueClaimedOrder(order.OrderId);
    }

    /// <summary>
    /// Claims a market order or quest through the server. With no free slot it shows a dialog and
    /// reports false without making any request. All local changes wait for a successful response,
    /// so a failed claim leaves the cache as it was.
    /// </summary>
    public void ClaimOrder(CruiseShipOrderModel order, Action<bool> callback)
    {
        if (!MyContext.HasAvailableSlot())
        {
            var dialog = SVGenericMultifunctionDialog.OpenLocalized("CruiseShip_OutOfSlots_title", "CruiseShip_OutOfSlots_description", new[] { "Okay" });
            dialog.DismissOnAnyButton = true;
            if (callback != null)
                callback(false);
            return;
        }

        LambdaService.CruiseShip.ClaimOrder(order.OrderId, delegate(LambdaService.CallbackArgs<GenericDataModel> response)
        {
            Log("Claim finished with result: {0}", response.Result);
            if (response.Result == GenericDataModel.Result.SUCCESS)
            {
                if (order.GetMarketEntity() is MarketV2EntityCruiseShipOrder)
                {
                    // The stat reports ClaimedCount + 1, which is the count including this claim;
                    // with ClaimedCount 2, the third claim reports "3". Orders report their tasks
                    // through GetTasksAsString and quests through GetQuestTasksAsString.
                    StatManager.Instance.TrackCount("game_actions", "cruise", "invite_visitor_order", order.GetTasksAsString(), (MyContext.CurrentCruise.ClaimedCount + 1).ToString(), MyContext.CurrentCruise.Id, 1);
                }
                else
                {
                    StatManager.Instance.TrackCount("game_actions", "cruise", "invite_visitor_quest", order.GetQuestTasksAsString(), (MyContext.CurrentCruise.ClaimedCount + 1).ToString(), MyContext.CurrentCruise.Id, 1);
                }

                //remove from available orders, put it in slot
                _cruiseshipOrders.Remove(order.OrderId);

                //update order state to CLOSED
                if (order.GetMarketEntity() != null)
                {
                    // The server may have accepted the claim while the local market item is still
                    // not CLOSED. In that case it is forced to CLOSED with this player as buyer
                    // and the current server time, and the previous state is tracked as a stat.
                    if (order.GetMarketEntity().ParentItem.State != MarketV2ItemState.CLOSED)
                    {
                        StatManager.Instance.TrackCount("game_stats", "cruise", "fixed_invited_visitor", order.GetMarketEntity().ParentItem.MarketId, order.GetMarketEntity().ParentItem.State.ToString(), MyContext.CurrentCruise.Id, 1);
                        order.GetMarketEntity().ParentItem.State = MarketV2ItemState.CLOSED;
                        order.GetMarketEntity().ParentItem.BuyerId = SVGameManager.PlayerIDString;
                        order.GetMarketEntity().ParentItem.BuyTime = NetStatus.ServerTime;
                    }
                }

                // The model has already left the available cache at this point; only its market
                // entity is placed into a visitor slot.
                var assignedSlot = MyContext.AssignToSlot(order.GetMarketEntity());

                if (callback != null)
                    callback(true);

                // ClaimedOrder subscribers include MyContext.OnOrderClaimed, hooked up in
                // Initialize. They run after the caller's callback.
                if (ClaimedOrder != null)
                    ClaimedOrder(order.OrderId);
            }
            else
            {
                if (response.ResponseContainer != null)
                {
                    // A not-found error means the local list is stale. A market refresh is
                    // requested unless the experiment variant returns a positive value.
                    if (response.ResponseContainer.ErrorData.Code == LambdaErrorCode.CRUISESHIPS_ORDER_NOT_FOUND)
                    {
                        ShowErrorDialog("ClaimFailedNotFound", response.ResponseContainer.ErrorData.Code);
                        int experimentValue = EosManager.Instance.GetExperimentVariantAsInt("tt_cruiseship_disable_market_refresh");
                        if (experimentValue <= 0)
                        {
                            AllianceMarketV2Manager.Instance.Refresh(null);
                        }
                    }
                    else
                    {
                        ShowErrorDialog("ClaimFailed", response.ResponseContainer.ErrorData.Code);
                    }

                    // This stat and the dialogs above need a response container. Without one the
                    // callback still gets false, but no dialog is shown.
                    StatManager.Instance.TrackCount("game_stats", "cruise_error", "unable_to_invite", response.ResponseContainer.ErrorData.Code.ToString(), MyContext.CurrentCruise.Id, 1);
                }

                if (callback != null)
                    callback(false);
            }
        });
    }

    /// <summary>
    /// Reads the cost from the current cruise data through the static Instance rather than this
    /// object. Returns 0 when the context or the current cruise is missing.
    /// </summary>
    public int SkipCost
    {
        get
        {
            CruiseShipContext ctx = CruiseShipManager.Instance.GetContext();
            if (ctx != null)
            {
                CruiseShip s = ctx.CurrentCruise;
                if (s != null)
                {
                    return s.Data.skipCoolDownCost;
                }
            }

            return 0;
        }
    }

    /// <summary>
    /// Skips an available order through the server. Skipping during cooldown costs hard currency,
    /// which is checked locally before the request and deducted locally only after success.
    /// </summary>
    public void SkipOrder(string orderId, Action<bool> callback)
    {
        // An unknown id returns silently without invoking the callback, so a caller waiting on it
        // gets no answer.
        if (!_cruiseshipOrders.ContainsKey(orderId))
        {
            return;
        }

        // The cooldown state is captured before the async call, so whether to charge after success
        // follows the state at request time.
        bool isCooldown = _cruiseshipOrders[orderId].IsInCooldown;
        if (isCooldown)
        {
            string currencyType = (string)SVProtoDatabase.GetSetting("HardCostCurrency");
            var currency = InventoryHelper.Currency;
            int availableCurrency = currency.GetCount(currencyType);
            // Example: with SkipCost 10 and 7 hard currency, the need-more-currency notification
            // is raised, the callback gets false, and no server request is sent.
            if (availableCurrency < SkipCost)
            {
                SVEngineNotifications.RaiseNeedMorePremiumCurrency("CruiseShip", "InviteVisitor", SkipCost);
                if (callback != null)
                    callback(false);
                return;
            }
        }

        LambdaService.CruiseShip.SkipOrder(orderId, delegate(LambdaService.CallbackArgs<GenericDataModel> response)
        {
            Log("Skipped order {0}: {1}", orderId, response.Result);
            if (response.Result == GenericDataModel.Result.SUCCESS)
            {
                _cruiseshipOrders.Remove(orderId);
                if (isCooldown)
                {
                    // Deducts MyData.skipCoolDownCost from local inventory and records the same
                    // amount as an economy outflow.
                    InventoryHelper.Currency.Remove(GameProtoDatabase.GetHardCostCurrencyName(), MyContext.MyData.skipCoolDownCost, "Cruiseship Skip Cooldown");
                    StatManager.Instance.TrackEconomy(MyContext.MyData.skipCoolDownCost, (string)SVProtoDatabase.GetSetting("HardCostCurrency"), "outflow", "skip_order", "cruise_visitor_orderboard");
                }
                // The skipped id is also removed from the current cruise's claimed orders if it is
                // there.
                if (MyContext.CurrentCruise.CurrentClaimedOrders.ContainsKey(orderId))
                {
                    MyContext.CurrentCruise.CurrentClaimedOrders.Remove(orderId);
                }

                if (callback != null)
                    callback(true);

                if (SkippedOrder != null)
                    SkippedOrder(orderId);
            }
            else
            {
                // A missing response container is reported with the UNKNOWN error code.
                ShowErrorDialog("SkipFailed", response.ResponseContainer != null ? response.ResponseContainer.ErrorData.Code : LambdaErrorCode.UNKNOWN);
                if (callback != null)
                    callback(false);
            }
        });
    }

    /// <summary>
    /// Trashes an order through the server with no local precondition. On success the id is removed
    /// from claimed orders and added to personal history as not completed (false). The
    /// available-order cache is not touched.
    /// </summary>
    public void Trash(string orderId, Action<bool> callback)
    {
        LambdaService.CruiseShip.TrashOrder(orderId, delegate(LambdaService.CallbackArgs<GenericDataModel> response)
        {
            Log("Trashed order " + orderId + " " + response.Result);
            if (response.Result == GenericDataModel.Result.SUCCESS)
            {
                // The callback runs before the bookkeeping below, so code in the callback still
                // sees the trashed id in CurrentClaimedOrders.
                if (callback != null)
                    callback(true);

                if (MyContext.CurrentCruise.CurrentClaimedOrders.ContainsKey(orderId))
                {
                    MyContext.CurrentCruise.CurrentClaimedOrders.Remove(orderId);
                }
                MyContext.AddOrderToPersonalHistory(orderId, false);

                if (TrashedOrder != null)
                    TrashedOrder(orderId);
            }
            else
            {
                ShowErrorDialog("TrashFailed", response.ResponseContainer != null ? response.ResponseContainer.ErrorData.Code : LambdaErrorCode.UNKNOWN);
                if (callback != null)
                    callback(false);
            }
        });
    }

    /// <summary>
    /// Completes an FTUE order locally, raising CompletedOrder and requesting a blob save. When the
    /// context or current cruise is missing, only the callback runs.
    /// </summary>
    public void CompleteOrder_FTUE(string orderId, MarketV2EntityCruiseShipOrder order, int happinessAmount, Action callback)
    {
        if (MyContext == null || MyContext.CurrentCruise == null)
        {
            if (callback != null)
                callback();
            return;
        }

        if (CompletedOrder != null)
            CompletedOrder(orderId);

        SVGameManager.RequestSaveUserBlob();

        if (callback != null)
            callback();
    }

    /// <summary>
    /// Completes a claimed order or quest through the server and then applies every local effect:
    /// inventory deduction, market state, stats, completed count, alliance totals, milestones,
    /// leaderboard score and the minimum-orders alert, followed by a save. The callback runs first,
    /// before any of these effects.
    /// </summary>
    public void CompleteOrder(string orderId, Action<bool> callback)
    {
        // The boost state is sampled at request time and sent to the server along with the order
        // id.
        bool cruiseBoostEnabled = IsCruiseBoostActive();
        LambdaService.CruiseShip.CompleteOrder(orderId, cruiseBoostEnabled, delegate(LambdaService.CallbackArgs<CruiseShipCompleteResponseModel> response)
        {
            if (response.Result == GenericDataModel.Result.SUCCESS)
            {
                if (callback != null)
                    callback(true);

                // The stat label starts as the quest label and switches to the order label only
                // once the entity is confirmed to be an order.
                string orderid = "cruise_visitor_quest";
                // After a successful claim the order is no longer in _cruiseshipOrders, so the
                // model is built from the id here.
                var orderModel = new CruiseShipOrderModel(orderId, true);
                var orderMarketEntity = orderModel.GetMarketEntity();
                if (orderMarketEntity != null && orderModel.GetMarketEntity() is MarketV2EntityCruiseShipOrder)
                {
                    // Only orders consume inventory: their task cost dictionary is force-deducted
                    // and their market item moves to REWARDED. Quests skip both steps.
                    var tasks = (orderModel.GetMarketEntity() as MarketV2EntityCruiseShipOrder).ImplicitOrder.GetTaskCostDictionary();
                    InventoryHelper.Currency.ForceDeductInventory(tasks, "Cruiseship Complete Order");

                    //Update the order market item work flow
                    orderMarketEntity.ParentItem.State = MarketV2ItemState.REWARDED;
                    orderid = "cruise_visitor_order";
                }
                StatManager.Instance.TrackCount("game_actions", HAPPINESS_ID, orderid, orderModel.GetTasksAsString(), MyContext.CurrentCruise.Id, AllianceManager.CurrentAlliance.Id, orderModel.HappinessAmount);
                StatManager.Instance.TrackCount("game_actions", XP_REWARD_ID, orderid, orderModel.GetTasksAsString(), MyContext.CurrentCruise.Id, AllianceManager.CurrentAlliance.Id, orderModel.XpAmount);

                // This must run before UpdatePlayerCruiseShipOrdersCompleted, because it
                // increments the CompletedCount that call reports.
                OrderFilledAtExcursionIndex(MyContext.CurrentCruise.CurrentExcursionIndex);
                MyContext.AddOrderToPersonalHistory(orderId, true);

                AllianceManager.UpdatePlayerCruiseShipOrdersCompleted(MyContext.CurrentCruise.CompletedCount, (Legacy.Wellezo.Dravalin.GuildsV2.CallbackArgs cba) =>
                {
                    Log(cba.ResponseCode.ToString());
                });

                MyContext.CheckAndUpdateMilestonesTracked();

                // The leaderboard receives the server-reported AddedHappiness, not the model's
                // HappinessAmount.
                MyContext.CurrentCruise.AddLocalScoreToLeaderboards(response.ResponseContainer.Data.AddedHappiness);

                if (MyContext.CurrentCruise.CurrentClaimedOrders.ContainsKey(orderId))
                {
                    MyContext.CurrentCruise.CurrentClaimedOrders.Remove(orderId);
                }

                // Uses equality, so the alert is added only on the completion where the fulfilled
                // total exactly matches the required minimum.
                if (MyContext.TotalOrdersFulfilled == MyContext.MinOrdersRequired)
                {
                    SVAlertManager.AddAlert("CruiseShipMinOrdersReached", "CruiseShip");
                }
                SVGameManager.RequestSaveUserBlob();

                if (CompletedOrder != null)
                    CompletedOrder(orderId);
            }
            else
            {
                LambdaErrorCode errorCode = response.ResponseContainer != null ? response.ResponseContainer.ErrorData.Code : LambdaErrorCode.UNKNOWN;
                ShowErrorDialog("CompleteFailed", errorCode);

                StatManager.Instance.TrackCount("game_stats", "cruise_error", "unable_to_complete", errorCode.ToString(), MyContext.CurrentCruise.Id, 1);
                if (callback != null)
                    callback(false);
            }
        });
    }

    /// <summary>
    /// Builds localization keys from the action name; for example, ClaimFailed becomes
    /// CruiseShip_ClaimFailed_title and CruiseShip_ClaimFailed_description. The error code is
    /// passed as an int under the errorCode token.
    /// </summary>
    private void ShowErrorDialog(string action, LambdaErrorCode code)
    {
        string title = ZLoc.T2("Dialogs", "CruiseShip_" + action + "_title");
        string text = ZLoc.T2("Dialogs", "CruiseShip_" + action + "_description", "errorCode", ((int)code));
        string button = ZLoc.T2("Dialogs", "Okay");

        var dialog = SVGenericMultifunctionDialog.Open(title, text, new[] { button });
        dialog.DismissOnAnyButton = true;
    }

    /// <summary>
    /// Builds four placeholder entities once, wrapped in models, and caches them. Later reads
    /// return the same list, including any removals made by ClaimOrder_FTUE.
    /// </summary>
    public List<CruiseShipOrderModel> FtueOrders
    {
        get
        {
            if (_ftueOrders != null)
            {
                return _ftueOrders;
            }

            string[] visitors = new string[] { "Pineapple", "Pineapple_Smoothie", "Tuna", "Fried_Rice", "Sugarcane", "Crab", "Pina_Colada", "Mango" };
            string[] rewards = new string[] { "coin", XP_REWARD_ID, HAPPINESS_ID };

            List<CruiseShipOrderModel> orders = new List<CruiseShipOrderModel>(0);

            for (int i = 0; i < 4; i++)
            {
                var entityData = new Dictionary<string, object>(0);
                var taskData = new Dictionary<string, object>(0);
                var rewardData = new Dictionary<string, object>(0);

                MarketV2EntityCruiseShipBase ftueOrder = new MarketV2EntityCruiseShipBase();
                // The first entry becomes a visitor quest only when V2 has started and the intro
                // FTUE quest is completed; otherwise all four entries are orders.
                if (i == 0 && HasStartedCruiseV2 && SVQuestManager.isQuestCompleted(MyContext.MyData.introFtueId))
                {
                    //replace the first ftue order with a visitor quest
                    ftueOrder = new MarketV2EntityCruiseShipQuest();
                    taskData.Add("Cruise_Task_Visit_Landmarks_1_Coral_Reef", 4);
                    entityData["questDuration"] = 3600;
                    entityData["questBuythroughCost"] = 10;
                    entityData["questLevelUnlock"] = 18;
                }
                else
                {
                    ftueOrder = new MarketV2EntityCruiseShipOrder();
                    // Each order takes two consecutive visitors, for example i=0 gives Pineapple
                    // and Pineapple_Smoothie and i=3 gives Fried_Rice and Sugarcane. The highest
                    // index used is 4, inside the eight names.
                    taskData.Add(visitors[i], 2);
                    taskData.Add(visitors[i + 1], 2);
                }

                // Coin and xp both use MAX_ORDERS (20) as their quantity, and happiness uses 50.
                rewardData.Add(rewards[0], MAX_ORDERS);
                rewardData.Add(rewards[1], MAX_ORDERS);
                rewardData.Add(rewards[2], 50);

                //assign value to order entity
                entityData["tasks"] = taskData;
                entityData["rewards"] = rewardData;
                // Visitor ids are spaced five apart: 0, 5, 10 and 15.
                entityData["visitorId"] = i * 5;
                entityData["cruiseId"] = MyContext.CurrentCruise.Id;
                // Every placeholder ends when the current excursion ends.
                entityData["endTime"] = MyContext.CurrentCruise.CurrentExcursionEndTimestamp;

                //add market data and wire up things
                MarketDataModel marketData = new MarketDataModel();
                // The market id is the FTUE prefix plus the current Unix time, formatted with the
                // invariant culture.
                marketData.MarketId = "FTUE_Cruise_Ship_" + WellezoConvert.ToStringInvariant(SVTime.CurrentUnix());
                marketData.State = MarketV2ItemState.ACTIVE;
                // The entity and its market item are linked in both directions before LoadJson
                // runs.
                ftueOrder.SetParentItem(marketData);
                marketData.SetEntity(ftueOrder);

                ftueOrder.LoadJson(entityData);

                CruiseShipOrderModel order = new CruiseShipOrderModel(ftueOrder);
                orders.Add(order);
            }

            _ftueOrders = orders;
            return orders;
        }
    }

    #region Milestone Data

    /// <summary>
    /// Records one filled order for the current cruise. It bumps CompletedCount, fires a stat when
    /// the count reaches the minimum requirement, opens the personal goal reward when the count
    /// reaches the personal goal, increments the completed-orders flag and requests a save. With no
    /// context or cruise it logs an error and changes nothing.
    /// </summary>
    private void OrderFilledAtExcursionIndex(int index)
    {
        if (MyContext == null || MyContext.CurrentCruise == null)
        {
            Error("Cruise Ship Context or current cruis is null when trying to fill order!");
            return;
        }
        MyContext.CurrentCruise.CompletedCount++;
        // Equality means the criteria-met stat fires only on the completion that reaches the
        // minimum, not on later ones.
        if (MyContext.CurrentCruise.CompletedCount == MyContext.MinOrdersRequired)
        {
            Log("Met min order requirement");
            StatManager.Instance.TrackCount("game_actions", "cruise", "visitor_criteria_met", "", MyContext.CurrentCruise.Id, AllianceManager.CurrentAlliance.Id, 1);
        }

        //check personal goal
        if (MyContext.CurrentCruise.CompletedCount == MyContext.CurrentCruise.PersonalGoal)
        {
            // Reached only when CompletedCount equals PersonalGoal exactly, which queues the
            // excursion reward dialog.
            Log("Opening personal goal reward dialog");
            OpenPersonalGoalRewardDialogForExcursion(index);
        }
        // The flag grows by one per completed order across cruises; HandleExcursionEnded resets
        // CompletedCount but not this flag.
        InventoryHelper.Flags.Add("CruiseShipOrdersCompleted", 1, "Completed order", false);
        SVGameManager.RequestSaveUserBlob();
    }


    /// <summary>
    /// Rebuilds the order cache from scratch, taking at most MAX_ORDERS orders and, once V2 has
    /// started, at most MAX_QUESTS quests, in list order. Duplicate ids overwrite earlier entries,
    /// so the last one wins.
    /// </summary>
    public void InitializeOrderModels(List<MarketV2EntityCruiseShipOrder> cruiseshipMarketEntities, List<MarketV2EntityCruiseShipQuest> cruiseshipQuestMarketEntities)
    {
        _cruiseshipOrders.Clear();
        // Example: 25 valid order entities produce the first 20 models; 3 entities produce all 3.
        int numEntities = Mathf.Min(cruiseshipMarketEntities.Count, MAX_ORDERS);
        for (int i = 0; i < numEntities; i++)
        {
            CruiseShipOrderModel orderModel = new CruiseShipOrderModel(cruiseshipMarketEntities[i]);
            string key = orderModel.OrderId;
            if (!_cruiseshipOrders.ContainsKey(key))
            {
                _cruiseshipOrders.Add(key, orderModel);
            }
            else
            {
                _cruiseshipOrders[key] = orderModel;
            }
        }

        // Without V2 the quest list is ignored entirely, so the cache holds only orders.
        if (HasStartedCruiseV2)
        {
            int numQuestEntities = Mathf.Min(cruiseshipQuestMarketEntities.Count, MAX_QUESTS);
            for (int i = 0; i < numQuestEntities; i++)
            {
                CruiseShipOrderModel orderModel = new CruiseShipOrderModel(cruiseshipQuestMarketEntities[i]);
                string key = orderModel.OrderId;
                if (!_cruiseshipOrders.ContainsKey(key))
                {
                    _cruiseshipOrders.Add(key, orderModel);
                }
                else
                {
                    _cruiseshipOrders[key] = orderModel;
                }
            }
        }
    }

    /// <summary>
    /// Notifies FetchedOrders listeners and does nothing when none are attached.
    /// </summary>
    private void RaiseFetchOrders()
    {
        if (FetchedOrders != null)
            FetchedOrders();
    }

    /// <summary>
    /// Reads the minimum level from proto settings, using 18 when the setting is absent.
    /// </summary>
    public static int UnlockLevel
    {
        get { return SVProtoDatabase.GetSettingOrDefault("CruiseShipMinLevel", 18); }
    }

    //SWRVE EVENTS AND DELEGATES
    public static event Action<CruiseShipContext, StateMachineStateBase> OnCruiseShipStateMachineSessionStart;
    /// <summary>
    /// Forwards to listeners of the session-start event; StartStateMachine calls it with the state
    /// the machine is in after starting.
    /// </summary>
    public void RaiseCruiseShipStateMachineSessionStart(CruiseShipContext context, StateMachineStateBase newState)
    {
        if (OnCruiseShipStateMachineSessionStart != null)
        {
            OnCruiseShipStateMachineSessionStart(context, newState);
        }
    }

    public static event Action<CruiseShipContext, StateMachineStateBase> OnCruiseShipStateMachineTransition;
    /// <summary>
    /// Forwards to listeners of the transition event; StateMachineOnTransitioned calls it after
    /// every machine transition.
    /// </summary>
    public void RaiseCruiseShipStateMachineTransition(CruiseShipContext context, StateMachineStateBase newState)
    {
        if (OnCruiseShipStateMachineTransition != null)
        {
            OnCruiseShipStateMachineTransition(context, newState);
        }
    }

    public static event Action DebugUpdateTheme;
    public void RaiseDebugUpdateTheme()
    {
        if (DebugUpdateTheme != null)
        {
            DebugUpdateTheme();
        }
    }

    #endregion

    /// <summary>
    /// Assigned only in Awake, and only for the first exact CruiseShipManager instance.
    /// </summary>
    public static CruiseShipManager Instance { get; private set; }

    /// <summary>
    /// Set once by SetUpMachine to the same context object the machine holds.
    /// </summary>
    public CruiseShipContext MyContext { get; protected set; }

    /// <summary>
    /// Gates quest handling in the market handlers, the FTUE quest slot and V3 enablement. It is
    /// saved in the blob and defaults to false on restore.
    /// </summary>
    public bool HasStartedCruiseV2
    {
        get
        {
            return _hasStartedCruiseV2;
        }
        set
        {
            _hasStartedCruiseV2 = value;
        }
    }

    public bool HasStartedCruiseV3
    {
        get
        {
            return _hasStartedCruiseV3;
        }
        set
        {
            _hasStartedCruiseV3 = value;
        }
    }

    /// <summary>
    /// Saved in the blob alongside the V2 and V3 flags, and defaults to true on restore when
    /// absent.
    /// </summary>
    public bool CruiseOptedStatus
    {
        get
        {
            return _cruiseOptedStatus;
        }
        set
        {
            _cruiseOptedStatus = value;
        }
    }

    public CruiseShipDAO MyCruiseShipDAO
    {
        get
        {
            return _shipDAO;
        }
    }

    private CruiseShipDAO _shipDAO;
    private GameObject _shipObject;
    private bool _shouldSuppressToasters;
    private bool _hasStartedCruiseV2;
    private bool _hasStartedCruiseV3;
    private bool _cruiseOptedStatus;
    /// <summary>
    /// Always false, so the join-date check in CanParticipateInCruise always applies.
    /// </summary>
    public bool IgnoreClubJoinTimestamp
    {
        get { return false; }
    }
    /// <summary>
    /// Always false, so IsV2FeatureEnabled depends only on the unlock expression.
    /// </summary>
    public static bool IgnoreV1Check
    {
        get { return false; }
    }

    public int MaxLevel { get; private set; }

    public int MaxVisitors { get; private set; }

    public const string EXCURSION_REWARD_ID = "CruiseShip_Excursion_Reward";
    public const string HAPPINESS_ID = "happiness";
    public const string XP_REWARD_ID = "xp";
    public const string PERSONAL_GOAL_ID = "CruiseShipPlayerGoal";
    public const string MAX_LEVEL_ID = "ArbitraryLargeLevel";
    public const string MAX_VISITORS_ID = "CruiseShipMaxVisitors";
    public const string MAX_ORDER_FETCH_TIME = "CruiseShipOrderFetchTime";
    public const string CRUISE_BOOST = "Social_Boost_Cruise_Happiness";
    public const string CRUISE_BOOST_ITEM = "BoostScroll_Cruise_Happiness";
    public const string CRUISE_V2_MOTD = "MOTD_CruiseShipV2_Intro";
    public const string CRUISE_V2_FTUE = "FTUE_Cruise_Ship_V2";
    public const string CRUISE_V3_FTUE = "FTUE_Cruise_Ship_V3";
    public const int MAX_LEAGUE_BUCKET_COUNT = 15;

    public long OrderFetchTimer { get; set; }

    /// <summary>
    /// Reset to false in Initialize and on resume in the active state.
    /// </summary>
    public bool HasTimerInitialized { get; set; }
    public const string MILESTONE_PERCENT_ID_PREFIX = "CruiseShip_Milestone_Percent_";

    /// <summary>
    /// Builds a new threshold array on every read, one entry per milestone loot id of the current
    /// cruise, or of the last cruise when there is no current one. Returns an empty array when
    /// neither cruise has data, in which case milestone counts are 0.
    /// </summary>
    public float[] MilestoneGoalPercents
    {
        get
        {
            CruiseShip cruise = MyContext.CurrentCruise;
            if (cruise == null)
            {
                cruise = MyContext.LastCruise;
            }
            if (cruise != null && cruise.Data != null)
            {
                float[] settings = new float[cruise.Data.rewardMilestoneLootIds.Length];
                for (int i = 0; i < cruise.Data.rewardMilestoneLootIds.Length; i++)
                {
                    // Setting ids are 1-based: index 0 reads CruiseShip_Milestone_Percent_1.
                    settings[i] = (float)SVProtoDatabase.GetSetting(MILESTONE_PERCENT_ID_PREFIX + (i + 1).ToString());
                }
                return settings;
            }
            return new float[0];
        }
    }

    public List<IGrantableReward> RewardsEarned { get; private set; }
    public List<IGrantableReward> LeaderboardRewardsEarned { get; private set; }
    public List<BaseReward> LeaguePromotionRewards { get; private set; }

    /// <summary>
    /// Assigned only in RestoreFromBlobData. The addFinalRewards methods therefore need a restore
    /// that produced a dictionary.
    /// </summary>
    public Dictionary<string, object> finalRewards { get; private set; }

    /// <summary>
    /// Pairs the first reward of each milestone loot table with whether the guild score has reached
    /// that milestone's percentage. Returns null for a null cruise. Loot tables that peek no
    /// rewards add no pair, so the list can be shorter than the number of milestones.
    /// </summary>
    public List<KeyValuePair<ItemReward, bool>> GetAllRewardsAndMilestonesMet(CruiseShip cruise)
    {
        if (cruise == null)
        {
            return null;
        }

        int goal = cruise.Goal;
        long progress = cruise.GuildScore;

        List<KeyValuePair<ItemReward, bool>> rewardsAndMilestones = new List<KeyValuePair<ItemReward, bool>>();
        for (int i = 0; i < cruise.Data.rewardMilestoneLootIds.Length; i++)
        {
            List<BaseReward> allRewards = LootTableManager.Instance.PeekRewards(cruise.Data.rewardMilestoneLootIds[i]);
            if (allRewards.Count > 0)
            {
                ItemReward reward = new ItemReward(allRewards[0].ItemId, allRewards[0].Quantity);
                // Example: GuildScore 3000 and Goal 4000 give 0.75, so a 0.5 threshold is reached
                // and a 1.0 threshold is not.
                bool milestoneReached = (float)progress / (float)goal >= MilestoneGoalPercents[i];
                rewardsAndMilestones.Add(new KeyValuePair<ItemReward, bool>(reward, milestoneReached));
            }
        }
        return rewardsAndMilestones;
    }
    /// <summary>
    /// Delegates the service on/off check to LambdaService.
    /// </summary>
    public static bool IsServiceOff()
    {
        return LambdaService.CruiseShip.IsCruiseShipServiceOff();
    }

    #region Unity

    /// <summary>
    /// Registers for blob save, subscribes to loading, market, alliance and happiness events, then
    /// builds the machine, registers the proto expression and initializes. Every event subscription
    /// here has a matching unsubscription in OnDestroy.
    /// </summary>
    public void Awake()
    {
        // The exact-type check means a subclass instance never becomes Instance, and a second
        // manager leaves the first in place.
        if (GetType() == typeof(CruiseShipManager) && Instance == null)
        {
            Instance = this;
        }

        SVGameManager.Instance.RegisterComponentForUserBlob(this);
        SVEntityChunkManager.LoadAddedEntitiesCompleteLate += InitializeDAO;
        AllianceMarketV2Manager.Refreshed += AllianceMarketV2Manager_Refreshed;
        AllianceMarketV2Manager.NewTrade += AllianceMarketV2Manager_NewTrade;
        AllianceManager.AllianceJoin += JoinedAlliance;
        AllianceManager.KickedFromAlliance += KickedFromAlliance;
        AllianceManager.AllianceQuit += QuitAlliance;
        CruiseShip.HappinessUpdated += CruiseShip_HappinessUpdated;

        // Order matters: SetUpMachine creates MyContext, and Initialize returns early without it.
        SetUpMachine();
        ProtoExpressionInit();
        Initialize();
    }

    /// <summary>
    /// Stops the machine, removes every subscription made in Awake and Initialize, and disposes the
    /// DAO.
    /// </summary>
    public void OnDestroy()
    {
        if (_machine != null)
        {
            _machine.Stop();
        }
        SVEntityChunkManager.LoadAddedEntitiesCompleteLate -= InitializeDAO;
        AllianceMarketV2Manager.Refreshed -= AllianceMarketV2Manager_Refreshed;
        AllianceMarketV2Manager.NewTrade -= AllianceMarketV2Manager_NewTrade;
        // Relies on MyContext, set during Awake, to remove the handler that Initialize added.
        ClaimedOrder -= MyContext.OnOrderClaimed;
        AllianceManager.AllianceJoin -= JoinedAlliance;
        AllianceManager.KickedFromAlliance -= KickedFromAlliance;
        AllianceManager.AllianceQuit -= QuitAlliance;
        CruiseShip.HappinessUpdated -= CruiseShip_HappinessUpdated;

        // The DAO exists only if InitializeDAO ran after entity loading.
        if (MyCruiseShipDAO != null)
        {
            MyCruiseShipDAO.Dispose();
        }
    }

    private void OnApplicationPause(bool pause)
    {
        // Old timestamps can leave the client in a state where it prevents itself from interacting.
        // Clear them when resuming so the client can get new orders and update its local state.
        if (!pause && _machine.CurrentState is CruiseShipActiveState)
        {
            _cruiseshipOrderMarketEntities.Clear();
            _cruiseshipQuestMarketEntities.Clear();
            _cruiseshipOrders.Clear();
            HasTimerInitialized = false;
            (_machine.CurrentState as CruiseShipActiveState).ResetSubMachine();
        }
    }

    #endregion

    //GAMEPLAY CODE
    public void RegisterShipObject(GameObject ship)
    {
        _shipObject = ship;
    }

    /// <summary>
    /// Does nothing when no ship has been registered, and the callback is not invoked in that case.
    /// </summary>
    public void PanCameraToShip(Action callback = null)
    {
        if (_shipObject != null)
        {
            SVRtsCameraController.FocusCameraAt(_shipObject.transform.position, 0f, callback);
        }
    }

    /// <summary>
    /// Shared response to joining, leaving or being kicked from an alliance. Only when the unlock
    /// expression now evaluates false does it reset the context, send the machine back to
    /// NotStarted and request a save.
    /// </summary>
    public void DoAllianceChangedStuff()
    {
        if (!IsFeatureEnabled())
        {
            MyContext.ResetContext();
            _machine.Trigger(CruiseShipTrigger.Reset);
            SVGameManager.RequestSaveUserBlob();
        }
    }

    //Alliance ACTIONS
    public void KickedFromAlliance()
    {
        // All three alliance handlers route to DoAllianceChangedStuff regardless of their
        // arguments.
        DoAllianceChangedStuff();
    }

    public void QuitAlliance(string allianceId)
    {
        DoAllianceChangedStuff();
    }

    public void JoinedAlliance(string allianceId, bool isOwner)
    {
        DoAllianceChangedStuff();
    }

    // Toasters
    public void PauseNotifyToasters()
    {
        // While this is true, CruiseShip_HappinessUpdated skips milestone notices and
        // OnOrderComplete shows no toaster.
        _shouldSuppressToasters = true;
    }

    /// <summary>
    /// Lifts suppression and, by default, replays the happiness check and the order-complete
    /// toaster for the current cruise. Replaying requires CurrentCruise to be non-null.
    /// </summary>
    public void UnpauseNotifyToasters(bool renotify = true)
    {
        _shouldSuppressToasters = false;

        if (!renotify)
        {
            return;
        }

        CruiseShip_HappinessUpdated(MyContext.CurrentCruise.Id);
        OnOrderComplete();
    }

    /// <summary>
    /// Reacts to happiness changes on the current cruise only. It notifies a newly reached
    /// milestone unless toasters are suppressed, and under V2 it either notifies a rank change or
    /// records the current rank.
    /// </summary>
    private void CruiseShip_HappinessUpdated(string id)
    {
        if (!_shouldSuppressToasters && MyContext != null && MyContext.CurrentCruise != null && MyContext.CurrentCruise.Id == id)
        {
            // Subtracting one turns the milestone count into the index of the last reached
            // milestone, with -1 meaning none; a count of 2 gives index 1.
            int milestone = GetRewardMilestones((int)MyContext.CurrentCruise.GuildScore, MyContext.CurrentCruise.Goal) - 1;
            if (MyContext.CurrentCruise.LastNotifiedMilestone != milestone)
            {
                // Players who have not met the minimum-orders requirement get the "_Unqualified"
                // variant of the notice.
                MyContext.CurrentCruise.NotifyMilestone(milestone, MyContext.MinOrdersRequirementMet ? string.Empty : "_Unqualified");
            }
        }

        if (MyContext != null && MyContext.CurrentCruise != null && MyContext.CurrentCruise.Id == id && HasStartedCruiseV2)
        {
            // A rank-change notice needs a previously recorded positive rank. Until then the
            // current rank is only recorded, so the first update never notifies.
            if (MyContext.CurrentCruise.TargetGuildLeaderboardRank != MyContext.LastNotifiedRank && MyContext.LastNotifiedRank > 0)
            {
                MyContext.NotifyRankChanged(MyContext.CurrentCruise.TargetGuildLeaderboardRank);
            }
            else
            {
                MyContext.MarkLastNotifiedRank(MyContext.CurrentCruise.TargetGuildLeaderboardRank);
            }
        }
    }

    /// <summary>
    /// Returns true only when an active market boost with the cruise boost item id exists and
    /// reports itself active.
    /// </summary>
    public bool IsCruiseBoostActive()
    {
        bool cruiseBoostActive = false;
        MarketV2EntityBoost cruiseBoost = SocialBoostManager.Instance.GetActiveMarketBoostByID(CRUISE_BOOST_ITEM);
        if (cruiseBoost != null)
        {
            cruiseBoostActive = cruiseBoost.IsActive();
        }
        return cruiseBoostActive;
    }

    /// <summary>
    /// Shows the minimum-reached toaster only while that alert is still pending and toasters are
    /// not suppressed.
    /// </summary>
    private void OnOrderComplete()
    {
        if (!_shouldSuppressToasters)
        {
            if (SVAlertManager.AlertExistsForId("CruiseShipMinOrdersReached"))
            {
                ToasterHelper.ShowOneIconToaster(ZLoc.T("Dialogs", "CruiseShip_MinReached_ToasterInfo"), "cruiseShip_icon", "", 3.0f);
            }
        }
    }

    /// <summary>
    /// Seeds every milestone loot table with the cruise's Seed value, which is stored in a local
    /// named goal.
    /// </summary>
    public void SetupRewards(CruiseShip cruise)
    {
        if (cruise != null)
        {
            int goal = cruise.Seed;
            string[] rewardLootIds = cruise.Data.rewardMilestoneLootIds;
            for (int i = 0; i < rewardLootIds.Length; i++)
            {
                LootTableManager.Instance.SetSeedForTable(goal, rewardLootIds[i]);
            }
        }
    }

    /// <summary>
    /// Counts milestones passed in order, stopping at the first unmet threshold. Example:
    /// thresholds {0.25, 0.5, 1.0} with progress 600 and goal 1000 give 0.6, which passes two
    /// thresholds, so the result is 2.
    /// </summary>
    public int GetRewardMilestones(int progress, int goal)
    {
        // A goal of 0 gives infinity, or NaN for 0/0. Neither is less than any threshold, so every
        // milestone counts.
        float percent = ((float)progress / (float)goal);
        int milestone = 0;
        for (; milestone < MilestoneGoalPercents.Length; milestone++)
        {
            if (percent < MilestoneGoalPercents[milestone])
            {
                break;
            }
        }
        return milestone;
    }

    /// <summary>
    /// Fills RewardsEarned with the grantable rewards of every milestone reached by progress. It
    /// uses a goal of 5000 when the cruise goal is 0, and grants nothing when the minimum-orders
    /// requirement is unmet.
    /// </summary>
    public void CalculateRewardsEarned(int progress)
    {
        // The list is replaced before the early return, so an unqualified player ends with an
        // empty list rather than a stale one.
        RewardsEarned = new List<IGrantableReward>();

        int goal = MyContext.CurrentCruise.Goal;
        if (goal == 0)
        {
            goal = 5000;
        }

        if (!MyContext.MinOrdersRequirementMet)
        {
            Log("Player did not meet minimum orders requirement. No rewards.");
            return;
        }

        int numMilestones = GetRewardMilestones(progress, goal);

        // Milestone i reads loot table i, so reaching 2 milestones peeks tables 0 and 1.
        for (int i = 0; i < numMilestones; i++)
        {
            List<BaseReward> rewardsToGrant = LootTableManager.Instance.PeekRewards(MyContext.CurrentCruise.Data.rewardMilestoneLootIds[i]);
            for (int j = 0; j < rewardsToGrant.Count; j++)
            {
                BaseReward reward = BaseReward.CreateRewardFromProtoId(rewardsToGrant[j].ItemId);
                // Rewards whose proto id yields no reward, or a reward that is not grantable, are
                // dropped; kept ones copy the peeked quantity.
                if (reward != null && reward is IGrantableReward)
                {
                    reward.Quantity = rewardsToGrant[j].Quantity;
                    RewardsEarned.Add(reward as IGrantableReward);
                }
            }
        }
    }

    /// <summary>
    /// Fills the leaderboard and league promotion reward lists. Both lists are reset first and stay
    /// empty without a leaderboard, with a zero score, or when the minimum-orders requirement is
    /// unmet.
    /// </summary>
    public void CalculateLeaderboardRewardsEarned()
    {
        LeaderboardRewardsEarned = new List<IGrantableReward>();
        LeaguePromotionRewards = new List<BaseReward>();

        if (MyContext.CurrentCruise.GuildLeaderboard == null)
        {
            return;
        }

        Legacy.Wellezo.Dravalin.LeaderboardsV2Model.LeaderboardPlayerData targetPlayerData = MyContext.CurrentCruise.GuildLeaderboard.TargetPlayerData;
        if (targetPlayerData.Score > 0 && MyContext.MinOrdersRequirementMet)
        {
            // The leaderboard rank is zero-based, so 1 is added before looking up the loot table;
            // a Rank of 0 selects the rank-1 rewards.
            List<BaseReward> rewardsToGrant = LootTableManager.Instance.PeekRewards(MyContext.CurrentCruise.getRewardsLootTableIdForRank((int)targetPlayerData.Rank + 1));
            for (int j = 0; j < rewardsToGrant.Count; j++)
            {
                BaseReward reward = BaseReward.CreateRewardFromProtoId(rewardsToGrant[j].ItemId);
                if (reward != null && reward is IGrantableReward)
                {
                    reward.Quantity = rewardsToGrant[j].Quantity;
                    LeaderboardRewardsEarned.Add(reward as IGrantableReward);
                }
            }

            //in case player is promoting, GL rewards
            ProtoRealLeague promotedLeague = SVProtoDatabase.GetDataByTypeAndId<ProtoRealLeague>(MyContext.CurrentCruise.getPromoteToLeague());
            // The league promotion rewards are kept only when the promotion league id resolves to
            // proto data; otherwise the list stays empty.
            if (promotedLeague != null)
            {
                LeaguePromotionRewards = LootTableManager.Instance.PeekRewards(promotedLeague.promoteLootTableId);
            }
        }
    }

    /// <summary>
    /// Grants every reward in RewardsEarned, so CalculateRewardsEarned must run first. Currency
    /// grants are tracked as economy inflow, and win-streak flags are updated from the final score.
    /// </summary>
    public void GrantRewards()
    {
        string achievement = "";
        for (int i = 0; i < RewardsEarned.Count; i++)
        {
            IGrantableReward reward = RewardsEarned[i];
            // Builds a comma-joined list of item ids with a trailing comma, such as "coin,xp,".
            achievement += reward.ItemId + ",";
            reward.Grant();

            if (reward.ItemId == GameProtoDatabase.GetHardCostCurrencyName() || reward.ItemId == GameProtoDatabase.GetSoftCostCurrencyName() || GameProtoDatabase.IsSpecialCurrency(reward.ItemId))
            {
                StatManager.Instance.TrackEconomy(reward.Quantity, reward.ItemId, "inflow", "cruise", "cruise_milestone_rewards");
            }
        }

        // The guild score is truncated to int. Reaching the goal bumps the win streak and total
        // wins; falling short resets the streak to 0.
        int goal = MyContext.CurrentCruise.Goal;
        int score = (int)MyContext.CurrentCruise.GuildScore;
        if (RewardsEarned.Count > 0)
        {
            // The stat name carries the number of milestones won, recomputed from the current
            // score and goal.
            StatManager.Instance.TrackCount("game_stats", "cruise_completed", "cruise_milestone_won_" + GetRewardMilestones(score, goal), achievement, MyContext.CurrentCruise.Id, AllianceManager.CurrentAlliance.Id, 1);
        }

        //save win flags for achievements
        if (score >= goal)
        {
            InventoryHelper.Flags.Add("CruiseShipWinStreak", 1, "Won Cruise");
            InventoryHelper.Flags.Add("CruiseShipNumTotalWins", 1, "Won Cruise");
        }
        else
        {
            InventoryHelper.SetFlag("CruiseShipWinStreak", 0);
        }
    }

    /// <summary>
    /// Grants the calculated leaderboard rewards and tracks rank and score stats. The league
    /// milestone stat is tracked even when no rewards were earned.
    /// </summary>
    public void GrantLeaderboardRewards()
    {
        string leagueIdentifierCode = MyContext.CurrentCruise.getLeagueIdentifierCode();

        if (LeaderboardRewardsEarned != null && LeaderboardRewardsEarned.Count > 0)
        {
            string rewardIdList = string.Empty;
            for (int i = 0; i < LeaderboardRewardsEarned.Count; i++)
            {
                IGrantableReward reward = LeaderboardRewardsEarned[i];
                rewardIdList += reward.ItemId + ",";
                // Rewards whose id resolves to a hero proto are cast to HeroReward and have Remove
                // called before Grant.
                ProtoHero heroInfo = SVProtoDatabase.GetDataByTypeAndId<ProtoHero>(reward.ItemId);
                if (heroInfo != null)
                {
                    (reward as HeroReward).Remove();
                }
                reward.Grant();

                if (reward.ItemId == GameProtoDatabase.GetHardCostCurrencyName() || reward.ItemId == GameProtoDatabase.GetSoftCostCurrencyName() || GameProtoDatabase.IsSpecialCurrency(reward.ItemId))
                {
                    StatManager.Instance.TrackEconomy(reward.Quantity, reward.ItemId, "inflow", "cruise", "cruise_leaderboard_rewards");
                }
            }

            Legacy.Wellezo.Dravalin.LeaderboardsV2Model.LeaderboardPlayerData targetPlayerData = MyContext.CurrentCruise.GuildLeaderboard.TargetPlayerData;
            // The rank is reported one-based, matching the loot lookup in
            // CalculateLeaderboardRewardsEarned.
            int rank = (int)targetPlayerData.Rank + 1;

            Legacy.Wellezo.Dravalin.LeaderboardsV2Model.LeaderboardPlayerData topContributorPlayerData = MyContext.CurrentCruise.TopContributorLeaderboard.TargetPlayerData;

            StatManager.Instance.TrackCount("dialog", "collect_rewards", leagueIdentifierCode, rewardIdList, MyContext.CurrentCruise.Id, AllianceManager.CurrentAlliance.Id, rank);

            StatManager.Instance.TrackCount("dialog", "cruise_lb_scores",
                                            targetPlayerData.Score.ToString(), MyContext.CurrentCruise.TierID + "_" + rank, MyContext.CurrentCruise.Id, AllianceManager.CurrentAlliance.Id, (int)topContributorPlayerData.Score);
        }

        // Combines the league identifier code and promotion state into the milestone name.
        string leagueState = leagueIdentifierCode + "_" + MyContext.CurrentCruise.getLeaguePromotionState();
        StatManager.Instance.TrackMilestone("CSL_" + leagueState + "_" + MyContext.CurrentCruise.Id, AllianceManager.CurrentAlliance.Id);

    }

    /// <summary>
    /// Grants the league promotion rewards, casting each BaseReward to IGrantableReward, and tracks
    /// them under the league state.
    /// </summary>
    public void GrantLeaguePromotionRewards()
    {
        if (LeaguePromotionRewards != null && LeaguePromotionRewards.Count > 0)
        {
            string rewardIdList = string.Empty;
            for (int i = 0; i < LeaguePromotionRewards.Count; i++)
            {
                BaseReward reward = LeaguePromotionRewards[i];
                rewardIdList += reward.ItemId + ",";
                (reward as IGrantableReward).Grant();

                if (reward.ItemId == GameProtoDatabase.GetHardCostCurrencyName() || reward.ItemId == GameProtoDatabase.GetSoftCostCurrencyName() || GameProtoDatabase.IsSpecialCurrency(reward.ItemId))
                {
                    StatManager.Instance.TrackEconomy(reward.Quantity, reward.ItemId, "inflow", "cruise", "cruise_leaderboard_rewards");
                }
            }

            Legacy.Wellezo.Dravalin.LeaderboardsV2Model.LeaderboardPlayerData targetPlayerData = MyContext.CurrentCruise.GuildLeaderboard.TargetPlayerData;

            string leagueIdentifierCode = MyContext.CurrentCruise.getLeagueIdentifierCode();
            string leagueState = leagueIdentifierCode + "_" + MyContext.CurrentCruise.getLeaguePromotionState();

            StatManager.Instance.TrackCount("dialog", "collect_rewards", leagueState, rewardIdList, MyContext.CurrentCruise.Id, AllianceManager.CurrentAlliance.Id, 1);
        }
    }

    #region State Machine Getters
    /// <summary>
    /// Returns null before the machine exists.
    /// </summary>
    public StateMachineStateBase GetState()
    {
        if (_machine == null)
        {
            return null;
        }
        return _machine.CurrentState as StateMachineStateBase;
    }

    public string GetStateName()
    {
        if (_machine == null || _machine.CurrentState == null)
        {
            return string.Empty;
        }
        return _machine.CurrentState.GetType().Name;
    }

    /// <summary>
    /// Returns the active state's sub-state name, or an empty string in any other state or before
    /// the machine exists.
    /// </summary>
    public string GetActiveSubStateName()
    {
        if (_machine == null || _machine.CurrentState == null)
        {
            return string.Empty;
        }

        if (GetState() is CruiseShipActiveState)
        {
            CruiseShipActiveState cruiseShipState = GetState() as CruiseShipActiveState;
            if (cruiseShipState != null)
            {
                return cruiseShipState.GetSubStateName();
            }
        }
        return string.Empty;
    }
    #endregion

    /// <summary>
    /// Logs an error when the context is missing but still returns the null.
    /// </summary>
    public CruiseShipContext GetContext()
    {
        CruiseShipContext context = MyContext;
        if (context == null)
        {
            Error("Context not set in {0}", GetType().Name);
        }
        return context;
    }

    #region State Machine Triggers and Queries
    /// <summary>
    /// The feature counts as enabled only when the unlock expression setting exists and evaluates
    /// true; a failed evaluation defaults to false.
    /// </summary>
    public static bool IsFeatureEnabled()
    {
        ProtoSetting setting = SVProtoDatabase.GetSetting("CruiseShipUnlockExpression");

        if (setting == null || setting.expressionValue == null)
        {
            return false;
        }

        return setting.expressionValue.EvaluateOrDefault(false);
    }

    /// <summary>
    /// Same rule as IsFeatureEnabled but for the V2 expression. The IgnoreV1Check override is
    /// always false.
    /// </summary>
    public static bool IsV2FeatureEnabled()
    {
        bool isV2FeatureEnabled = false;

        ProtoSetting setting = SVProtoDatabase.GetSetting("CruiseShipV2UnlockExpression");

        if (setting == null || setting.expressionValue == null)
        {
            return false;
        }

        isV2FeatureEnabled = setting.expressionValue.EvaluateOrDefault(false) || IgnoreV1Check;

        return isV2FeatureEnabled;
    }

    /// <summary>
    /// V3 additionally requires that V2 has started.
    /// </summary>
    public bool IsV3FeatureEnabled()
    {
        ProtoSetting setting = SVProtoDatabase.GetSetting("CruiseShipV3UnlockExpression");

        if (setting == null || setting.expressionValue == null)
        {
            return false;
        }

        return setting.expressionValue.EvaluateOrDefault(false) && HasStartedCruiseV2;
    }

    /// <summary>
    /// The player can participate only when alliance data is initialized, an alliance exists, and
    /// they joined at or before the cruise start timestamp.
    /// </summary>
    public bool CanParticipateInCruise(CruiseShip cruise)
    {
        if (AllianceManager.IsAllianceInitialized && AllianceManager.CurrentAlliance != null && cruise != null)
        {
            if (AllianceManager.CurrentAlliance.LocalPlayerJoinDate <= cruise.StartTimestamp || IgnoreClubJoinTimestamp)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsIntroFtueState()
    {
        return GetState() is CruiseShipIntroFTUEState;
    }

    /// <summary>
    /// Requires a non-empty intro FTUE id; then either that quest or the V2 FTUE quest must be
    /// active.
    /// </summary>
    public bool IsIntroFtueInProgress()
    {
        if (MyContext != null && MyContext.MyData != null && MyContext.MyData.introFtueId.IsNotNullOrEmpty())
        {
            return SVQuestManager.isQuestActive(MyContext.MyData.introFtueId) || SVQuestManager.isQuestActive(CRUISE_V2_FTUE);
        }

        return false;
    }

    /// <summary>
    /// Skipped entirely in visit mode, where no session-start event is raised.
    /// </summary>
    public void StartStateMachine()
    {
        if (SVGameManager.VisitMode)
        {
            return;
        }
        if (_machine != null)
        {
            _machine.Start();
        }
        RaiseCruiseShipStateMachineSessionStart(MyContext, _machine.CurrentState as StateMachineStateBase);
    }

    public void ResetStateMachine()
    {
        if (_machine != null)
        {
            _machine.Trigger(CruiseShipTrigger.Reset);
        }
    }

    /// <summary>
    /// Queues the excursion reward dialog; the index is not passed on.
    /// </summary>
    public void OpenPersonalGoalRewardDialogForExcursion(int index)
    {
        SVUIManager.Instance.QueueCustomDialog<CruiseShipExcursionRewardViewModel>();
    }

    #endregion

    /// <summary>
    /// Links the context back to this manager, reads the max level and max visitors settings, and
    /// hooks the context to ClaimedOrder. It returns early when no context exists.
    /// </summary>
    public void Initialize()
    {
        if (MyContext == null)
        {
            return;
        }

        MyContext.Manager = this;
        MaxLevel = (int)SVProtoDatabase.GetSetting(MAX_LEVEL_ID);
        MaxVisitors = (int)SVProtoDatabase.GetSetting(MAX_VISITORS_ID);
        HasTimerInitialized = false;
        // Paired with the removal in OnDestroy.
        ClaimedOrder += MyContext.OnOrderClaimed;
    }

    /// <summary>
    /// Runs after late entity loading: it creates and initializes the DAO, then starts the machine.
    /// </summary>
    public void InitializeDAO()
    {
        // Unsubscribing first makes this a one-time handler, so later load events do not recreate
        // the DAO.
        SVEntityChunkManager.LoadAddedEntitiesCompleteLate -= InitializeDAO;
        _shipDAO = new CruiseShipDAO();
        _shipDAO.Initialize();

        StartStateMachine();
    }

    public List<BaseReward> GetExcursionCompleteReward()
    {
        return LootTableManager.Instance.PeekRewards(EXCURSION_REWARD_ID);
    }

    /// <summary>
    /// Sets the V1-played flag to 1 only if it is still 0, so repeated calls leave it at 1.
    /// </summary>
    public void MarkCruiseShipV1Played()
    {
        if(InventoryHelper.Flags.GetCount("CruiseShipV1Played") == 0)
        {
            InventoryHelper.Flags.Add("CruiseShipV1Played", 1, "cruiseship played once", false);
        }
    }

    /// <summary>
    /// Clears spawned visitors, resets the context for the next excursion, and zeroes the current
    /// cruise's claimed and completed counts.
    /// </summary>
    public void HandleExcursionEnded()
    {
        if (VisitorSpawnController.Instance != null)
        {
            VisitorSpawnController.Instance.CleanUp();
        }

        if (MyContext != null)
        {
            MyContext.ResetForExcursion();

            if (MyContext.CurrentCruise != null)
            {
                MyContext.CurrentCruise.ClaimedCount = 0;
                MyContext.CurrentCruise.CompletedCount = 0;
                MyContext.CurrentCruise.CurrentClaimedOrders.Clear();

                // The order caches are cleared only once no excursion remains active.
                if (MyContext.CurrentCruise.IsExcursionActive == false)
                {
                    _cruiseshipOrders.Clear();
                    _cruiseshipOrderMarketEntities.Clear();
                    _cruiseshipQuestMarketEntities.Clear();
                }
            }
        }
    }

    // ------ Private methods ------ //
    private void StateMachineOnTransitioned(object sender, TransitionedEventArgs eventArgs)
    {
        // Each transition raises the transition event with the new state and requests a blob save,
        // so the saved state follows the machine.
        SolidMachine<CruiseShipTrigger> machine = sender as SolidMachine<CruiseShipTrigger>;
        if (machine == null)
        {
            return;
        }
        Log("Cruise Ship Transition: " + eventArgs.SourceState + " => " + eventArgs.TargetState);

        RaiseCruiseShipStateMachineTransition(MyContext, machine.CurrentState as StateMachineStateBase);
        SVGameManager.RequestSaveUserBlob();
    }

    /// <summary>
    /// Prefixes the message with the class tag and sends it to the CruiseShipError log category
    /// using the cruise ship error sample id.
    /// </summary>
    public static void Error(string format, params object[] args)
    {
        format = "[CruiseShipManager] " + format;
        SVDebugLog.SplunkLog(string.Format(format, args), "CruiseShipError", "", true, SVDebugLog.SplunkSampleId.CruiseShips_Errors);
    }

    public static void Log(string format, params object[] args)
    {
        format = "[CruiseShipManager] " + format;
    }

    #region Theme
    /// <summary>
    /// Theme protos are loaded on first request and kept for the manager's lifetime.
    /// </summary>
    Dictionary<string, ProtoCruiseShipTheme> _themes;
    public Dictionary<string, ProtoCruiseShipTheme> GetAllProtoThemes()
    {
        if (_themes == null) _themes = SVProtoDatabase.GetDataByType<ProtoCruiseShipTheme>(true);
        return _themes;
    }
    /// <summary>
    /// Debug path that overrides the current cruise theme, reapplies the asset bundle, rebuilds
    /// each spawned visitor's visuals by removing and recreating it, and then raises
    /// DebugUpdateTheme.
    /// </summary>
    public void DEBUG_OVERRIDE_THEME(ProtoCruiseShipTheme theme)
    {
        MyContext.CurrentCruise.DEBUG_OVERRIDE_THEME(theme);
        SetupCruiseTheme(MyContext.CurrentCruise);

        foreach (VisitorSlotModel visitor in VisitorSpawnController.Instance.GetAllSpawnedVisitors())
        {
            visitor.DEBUG_UPDATE_VISUALS(visitor.MarketEntity.GetVisitorId());
            visitor.SpawnNode.RemoveVisitor();
            visitor.SpawnNode.CreateVisitor(visitor);
        }

        RaiseDebugUpdateTheme();
    }

    /// <summary>
    /// Returns the asset manager's result for switching to the theme bundle, or false when the
    /// cruise or its theme data is missing.
    /// </summary>
    public bool SetupCruiseTheme(CruiseShip cruiseData)
    {
        if (cruiseData != null && cruiseData.ThemeData != null)
        {
            Log("Set Cruise ship theme bundle to " + cruiseData.ThemeData.themeBundleName);
            return SVAssetManager.SetCruiseShipVariant(cruiseData.ThemeData.themeBundleName);
        }
        return false;
    }
    #endregion

    #region Proto Expressions
    /// <summary>
    /// Registers getCurrentCruiseEndTimestamp with the proto expression system; Awake also calls
    /// this.
    /// </summary>
    [ProtoExpressionMethodTableSetup]
    static void ProtoExpressionInit()
    {
        ProtoExpression.RegisterFunction("getCurrentCruiseEndTimestamp", string.Empty, GetCurrentCruiseEndTimestamp);
    }
    
    /// <summary>
    /// Returns a boxed long in every case: 0 when there is no instance, context or current cruise,
    /// otherwise the cruise end timestamp.
    /// </summary>
    static object GetCurrentCruiseEndTimestamp(ProtoExpressionEvalContext evalContext, object[] args)
    {
        if (Instance == null || Instance.MyContext == null || Instance.MyContext.CurrentCruise == null)
        {
            return (long)0;
        }
        return Instance.MyContext.CurrentCruise.EndTimestamp;
    }
    #endregion

    #region State machine
    /// <summary>
    /// Builds the context and machine, which reference each other, and wires the transitions. Reset
    /// returns every state to NotStarted. The forward path runs NotStarted to Cooldown to Intro,
    /// then to Active either directly or through IntroFTUE, and from Active to Rewards or straight
    /// to LeaderboardRewards, ending in Cleanup.
    /// </summary>
    void SetUpMachine()
    {
        CruiseShipContext context = new CruiseShipContext();
        _machine = new SolidMachine<CruiseShipTrigger>(context);
        context.Machine = _machine;
        MyContext = context;

        _machine.Transitioned += StateMachineOnTransitioned;

        // NotStarted is the initial state, and Reset on it stays in NotStarted.
        _machine.State<CruiseShipNotStartedState>().IsInitialState()
        .On(CruiseShipTrigger.Reset).GoesTo<CruiseShipNotStartedState>()
        .On(CruiseShipTrigger.Cooldown).GoesTo<CruiseShipCooldownState>();

        _machine.State<CruiseShipCooldownState>()
        .On(CruiseShipTrigger.Reset).GoesTo<CruiseShipNotStartedState>()
        .On(CruiseShipTrigger.StartIntro).GoesTo<CruiseShipIntroState>();

        _machine.State<CruiseShipIntroState>()
        .On(CruiseShipTrigger.Reset).GoesTo<CruiseShipNotStartedState>()
        .On(CruiseShipTrigger.Activate).GoesTo<CruiseShipActiveState>()
        .On(CruiseShipTrigger.StartIntroFTUE).GoesTo<CruiseShipIntroFTUEState>();

        _machine.State<CruiseShipIntroFTUEState>()
        .On(CruiseShipTrigger.Reset).GoesTo<CruiseShipNotStartedState>()
        .On(CruiseShipTrigger.Activate).GoesTo<CruiseShipActiveState>();

        _machine.State<CruiseShipActiveState>()
        .On(CruiseShipTrigger.Reset).GoesTo<CruiseShipNotStartedState>()
        .On(CruiseShipTrigger.Rewards).GoesTo<CruiseShipRewardsState>()
        .On(CruiseShipTrigger.LeaderboardRewards).GoesTo<CruiseShipLeaderboardRewardsState>();

        _machine.State<CruiseShipRewardsState>()
        .On(CruiseShipTrigger.Reset).GoesTo<CruiseShipNotStartedState>()
        .On(CruiseShipTrigger.LeaderboardRewards).GoesTo<CruiseShipLeaderboardRewardsState>()
        .On(CruiseShipTrigger.Cleanup).GoesTo<CruiseShipCleanupState>();

        _machine.State<CruiseShipLeaderboardRewardsState>()
        .On(CruiseShipTrigger.Reset).GoesTo<CruiseShipNotStartedState>()
        .On(CruiseShipTrigger.Cleanup).GoesTo<CruiseShipCleanupState>();

        _machine.State<CruiseShipCleanupState>()
        .On(CruiseShipTrigger.Reset).GoesTo<CruiseShipNotStartedState>();
        
    }
    #endregion

    /// <summary>
    /// Saves the machine state, the V2, V3 and opt-in flags, the context, and any final rewards.
    /// The flags are written only when the machine exists.
    /// </summary>
    public BlobSaveDictionary GetBlobDataToSave()
    {
        BlobSaveDictionary results = new BlobSaveDictionary();
        if (_machine != null)
        {
            Type saveType = null;
            // The intro states are saved as Cooldown, so a reload resumes from Cooldown instead of
            // the middle of an intro.
            if(_machine.CurrentState is CruiseShipIntroState || _machine.CurrentState is CruiseShipIntroFTUEState)
            {
                saveType = typeof(CruiseShipCooldownState);
            }
            else if (_machine.CurrentState != null)
            {
                saveType = _machine.CurrentState.GetType();
            }
            if (saveType != null)
            {
                results.Add("State", saveType.ToString());
            }

            results.Add("HasStartedCruiseV2", HasStartedCruiseV2.ToString());
            results.Add("HasStartedCruiseV3", HasStartedCruiseV3.ToString());
            results.Add("CruiseOptedStatus", CruiseOptedStatus.ToString());
        }
        results.Add("Context", MyContext.GetBlobDataToSave());
        if (finalRewards != null && finalRewards.Count > 0)
        {
            results.Add("rewards", new BlobSaveDictionary(finalRewards.GetEnumerator()));
        }

        return results;
    }

    /// <summary>
    /// Replaces the "v1_rewards" entry with the current RewardsEarned as an id-to-quantity
    /// dictionary.
    /// </summary>
    public void addFinalRewardsCruise()
    {
        if (finalRewards.ContainsKey("v1_rewards"))
        {
            finalRewards.Remove("v1_rewards");
        }
        finalRewards.Add("v1_rewards", new BlobSaveDictionary(RewardDict(RewardsEarned).GetEnumerator()));
    }

    /// <summary>
    /// Replaces both the leaderboard and league reward entries from the calculated lists.
    /// </summary>
    public void addFinalRewardsLeaderBoard()
    {
        if (finalRewards.ContainsKey("leaderboard_rewards"))
        {
            finalRewards.Remove("leaderboard_rewards");
        }

        if (finalRewards.ContainsKey("league_rewards"))
        {
            finalRewards.Remove("league_rewards");
        }

        finalRewards.Add("leaderboard_rewards", new BlobSaveDictionary(RewardDict(LeaderboardRewardsEarned).GetEnumerator()));
        finalRewards.Add("league_rewards", new BlobSaveDictionary(RewardDict(LeaguePromotionRewards).GetEnumerator()));
    }


    /// <summary>
    /// Maps item id to quantity. A duplicate item id makes Dictionary.Add throw ArgumentException.
    /// </summary>
    public Dictionary<string, object> RewardDict(List<IGrantableReward> Reward)
    {
        Dictionary<string, object> rewardsData = new Dictionary<string, object>();
        foreach (IGrantableReward itemReward in Reward)
        {
            rewardsData.Add(itemReward.ItemId, itemReward.Quantity);
        }
        return rewardsData;
    }

    public Dictionary<string, object> RewardDict(List<BaseReward> Reward)
    {
        Dictionary<string, object> rewardsData = new Dictionary<string, object>();
        foreach (var itemReward in Reward)
        {
            rewardsData.Add(itemReward.ItemId, itemReward.Quantity);
        }
        return rewardsData;
    }

    /// <summary>
    /// Restores the context first, then the machine state by type name, then final rewards and
    /// flags. An empty saved state leaves the machine where it is.
    /// </summary>
    public void RestoreFromBlobData(Dictionary<string, object> savedData)
    {
        Dictionary<string, object> data = savedData.GetDictionary("Context");
        if (data != null)
        {
            MyContext.RestoreFromBlobData(data);
        }

        string statename = savedData.GetOrDefault("State", string.Empty);
        if (!string.IsNullOrEmpty(statename))
        {
            _machine.SetStateFromStorage(statename);
        }

        // Defaults to an empty dictionary; a stored value of another type becomes null through the
        // as cast.
        finalRewards = savedData.GetOrDefault<object>("rewards", new Dictionary<string, object>()) as Dictionary<string, object>;
        HasStartedCruiseV2 = savedData.GetOrDefault("HasStartedCruiseV2", false);
        HasStartedCruiseV3 = savedData.GetOrDefault("HasStartedCruiseV3", false);
        CruiseOptedStatus = savedData.GetOrDefault("CruiseOptedStatus", true);
    }
}
