/*
 * Backs one cell in a list of cruise ship orders. Initialize takes the order model and the cell's
 * position, and the getters expose the model's tasks, quest data, lock and cooldown state and
 * visitor details for binding. Selection is shared through the static SelectedIndex: OnSelectOrder
 * writes it and raises the model's selected event, and each subscribed cell then re-announces
 * IsSelected. While a claim is reported in progress, cells ignore selection events and show as
 * unselected. Both static event handlers are attached in Initialize and removed in OnDestroy.
 */
using Legacy.Wellezo.Vendor;
using Legacy.Wellezo.Dravalin.MarketV2Entity;
using Legacy.Wellezo.Dravalin.ZLocalization;
using Sections;
using System;
using System.Collections.Generic;

public class CruiseShipOrderCellViewModel : ViewModelBase
{
    /// <summary>
    /// Initialize needs exactly two models, the order model first and the cell index second; any
    /// other count returns early and leaves the cell without a model.
    /// </summary>
    private const int REQUIRED_ARGUMENT_COUNT = 2;

    /// <summary>
    /// Static, so one value is shared by every cell and outlives them; a rebuilt cell whose index
    /// matches selects itself during Initialize.
    /// </summary>
    public static int SelectedIndex = 0;

    private CruiseShipManager _mgr;
    private CruiseShipOrderModel _model;

    private int _index;
    /// <summary>
    /// Copied from the claiming flag that CruiseShipUpdateableOrderViewModel broadcasts. While it
    /// is true, IsSelected reads false and selection events are ignored.
    /// </summary>
    private bool _isClaimInProgress;
    /// <summary>
    /// Set by CooldownTimeRemaining once the order is seen in cooldown. It makes the refresh fire
    /// once when the timer reaches zero, not on every later read of a zero timer.
    /// </summary>
    private bool _hasCooldown;

    public CruiseShipOrderCellViewModel()
        : base()
    {
    }

    /// <summary>
    /// Raised with the order id when a cooldown that this cell observed has run out.
    /// </summary>
    public static event System.Action<string> RefreshGetOrders;

    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        base.Initialize(parent, models);

        // An early return here leaves both _model and _mgr unassigned.
        if (models.Length != REQUIRED_ARGUMENT_COUNT || !(models[0] is CruiseShipOrderModel))
        {
            return;
        }
        _model = models[0] as CruiseShipOrderModel;
        // The index goes through Convert.ToInt32, so for example a boxed int 3 and the string "3"
        // both give 3.
        _index = Convert.ToInt32(models[1]);
        // The cell selects itself before it subscribes to OnSelected, so its own selection event
        // reaches only the other cells.
        if (_index == SelectedIndex)
        {
            OnSelectOrder();
        }
        _mgr = CruiseShipManager.Instance;
        // Both events are static. The subscriptions keep this instance referenced until OnDestroy
        // removes them.
        CruiseShipOrderModel.OnSelected += CruiseShipOrderModel_OnSelected;
        CruiseShipUpdateableOrderViewModel.OnClaimingOrder += CruiseShipUpdateableOrderViewModel_OnClaimingOrder;
    }

    protected override void OnDestroy()
    {
        CruiseShipOrderModel.OnSelected -= CruiseShipOrderModel_OnSelected;
        CruiseShipUpdateableOrderViewModel.OnClaimingOrder -= CruiseShipUpdateableOrderViewModel_OnClaimingOrder;
        base.OnDestroy();
    }

    private void CruiseShipUpdateableOrderViewModel_OnClaimingOrder(bool isClaiming)
    {
        _isClaimInProgress = isClaiming;
    }

    /// <summary>
    /// The selected order is not inspected. The binding is only told to re-read IsSelected, which
    /// compares this cell's index with the shared SelectedIndex.
    /// </summary>
    private void CruiseShipOrderModel_OnSelected(CruiseShipOrderModel obj)
    {
        // Someone has claimed an order, don't update this cell
        if (_isClaimInProgress)
        {
            return;
        }

        NotifyPropertyChanged("IsSelected");
    }

    public List<OrderTask> GetTasks
    {
        get
        {
            if (_model == null)
            {
                return null;
            }

            return _model.Tasks;
        }
    }

    public int GetHappiness
    {
        get
        {
            if (_model == null)
            {
                return 0;
            }

            return _model.HappinessAmount;
        }
    }

    /// <summary>
    /// With no model, this reports the manager's MaxLevel rather than zero.
    /// </summary>
    public int UnlockLevel
    {
        get
        {
            if (_model == null)
            {
                return _mgr.MaxLevel;
            }

            return _model.OrderUnlockLevel;
        }
    }

    public bool IsInCooldown
    {
        get
        {
            if (_model == null)
            {
                return false;
            }
            return _model.IsInCooldown;
        }
    }

    /// <summary>
    /// An order counts as claimed only when its market entity exists and no longer reports IsValid.
    /// A missing entity means not claimed.
    /// </summary>
    public bool IsAlreadyClaimed
    {
        get
        {
            if (_model == null || _model.GetMarketEntity() == null)
            {
                return false;
            }
            return !_model.GetMarketEntity().IsValid();
        }
    }

    public bool IsFtueState
    {
        get
        {
            return CruiseShipManager.Instance.IsIntroFtueState();
        }
    }

    public bool IsSelected
    {
        get
        {
            // Have selected while claiming an order, show as not selected
            if (_isClaimInProgress)
            {
                return false;
            }
            return _index == SelectedIndex;
        }
    }
    
    public bool IsQuestVisitor
    {
        get
        {
            if (_model == null)
            {
                return false;
            }

            return _model.HasQuestTask;
        }
    }

    public int QuestDuration
    {
        get
        {
            return _model.QuestDuration;
        }
    }

    public string[] QuestDynamicTaskIds
    {
        get
        {
            // The as-cast succeeds only for quest entities; any other entity yields an empty
            // array. ToArray builds a new array on each read.
            MarketV2EntityCruiseShipQuest questEntity = _model.GetMarketEntity() as MarketV2EntityCruiseShipQuest;
            if (questEntity != null)
            {
                return questEntity.QuestTaskIds.ToArray();
            }

            return new string[0];
        }
    }

    public string[] QuestDynamicTaskIcons
    {
        get
        {
            MarketV2EntityCruiseShipQuest questEntity = _model.GetMarketEntity() as MarketV2EntityCruiseShipQuest;
            if (questEntity != null)
            {
                return questEntity.QuestTaskIcons.ToArray();
            }

            return new string[0];
        }
    }

    public string[] QuestDynamicTaskIdLocalized
    {
        get
        {
            MarketV2EntityCruiseShipQuest questEntity = _model.GetMarketEntity() as MarketV2EntityCruiseShipQuest;
            if (questEntity != null)
            {
                return questEntity.QuestTasksLocalized.ToArray();
            }

            return new string[0];
        }
    }

    public bool IsLocked
    {
        get
        {
            if (_model == null)
            {
                return false;
            }

            // Locked is the inverse of CanClaimOrder. With no model, the cell shows as unlocked.
            return !_model.CanClaimOrder();
        }
    }

    public bool CanComplete
    {
        get
        {
            if (_model == null)
            {
                return false;
            }

            return _model.CanCompleteOrder();
        }
    }

    public bool Fulfilled
    {
        get
        {
            if (_model == null)
            {
                // With no model, the cell reports itself as fulfilled.
                return true;
            }

            return _model.Fulfilled;
        }
    }

    public string VisitorName
    {
        get
        {
            if (_mgr != null)
            {
                CruiseShip current = _mgr.MyContext.CurrentCruise;
                if (current != null)
                {
                    int visitorId = _model.VisitorId;
                    // The visitor id is clamped into the theme's visitor list. For example, id 7
                    // with 5 visitors reads index 4, and a negative id reads index 0.
                    visitorId = UnityEngine.Mathf.Clamp(visitorId, 0, current.ThemeData.visitors.Count - 1);
                    ProtoCruiseShipVisitor vis = current.ThemeData.visitors[visitorId];
                    if (vis != null)
                    {
                        // Only the visitor's first name is used.
                        return vis.visitorNames[0];
                    }
                }
            }
            return string.Empty;
        }
    }

    public string VisitorNameLocalized
    {
        get
        {
            // The raw name from VisitorName is used as the key in the Dialogs localization table.
            return ZLoc.T2("Dialogs", VisitorName);
        }
    }

    public string VisitorHeadVisual
    {
        get
        {
            if (_mgr != null)
            {
                CruiseShip current = _mgr.MyContext.CurrentCruise;
                if (current != null)
                {
                    int visitorId = _model.VisitorId;
                    visitorId = UnityEngine.Mathf.Clamp(visitorId, 0, current.ThemeData.visitors.Count - 1);
                    ProtoCruiseShipVisitor vis = current.ThemeData.visitors[visitorId];
                    if (vis != null)
                    {
                        return vis.visitorHeadVisual;
                    }
                }
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Polled once a second, so this getter also drives the cooldown check. A read during cooldown
    /// sets _hasCooldown, and the first later read with 0 remaining raises RefreshGetOrders once
    /// and clears the flag.
    /// </summary>
    [Observe(ObserveFrequency.Second)]
    public long CooldownTimeRemaining
    {
        get
        {
            if(_model == null)
            {
                return (long)0;
            }

            if(this.IsInCooldown)
            {
                _hasCooldown = true;
            }

            // With no subscriber, the flag stays set. A handler added later still gets the pending
            // refresh on the next read with 0 remaining.
            if (RefreshGetOrders != null && _model.TimeRemainingInCooldown == 0 && _hasCooldown)
            {
                _hasCooldown = false;
                RefreshGetOrders(_model.OrderId);
            }

            return _model.TimeRemainingInCooldown;
        }
    }
    
    private ProtoCruiseShipVisitor GetVisitorProtoData(string id)
    {
        ProtoCruiseShipVisitor data = SVProtoDatabase.GetDataByTypeAndId<ProtoCruiseShipVisitor>(id);
        return data;
    }

    /// <summary>
    /// The static index must be written before the event is raised, because the other cells'
    /// handlers re-read IsSelected, which compares against SelectedIndex.
    /// </summary>
    public void OnSelectOrder()
    {
        SelectedIndex = _index;
        CruiseShipOrderModel.RaiseSelected(_model);
    }
}
