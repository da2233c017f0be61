/*
 * View model for one visitor slot cell on a cruise ship excursion screen. It wraps a
 * VisitorSlotModel passed as the first Initialize model and exposes slot state, costs, cooldown
 * and quest task data for binding. It also forwards buy, skip and pan actions to that model. Every
 * cell subscribes to the static SlotAssigned event and re-notifies its bound properties whenever
 * any slot is assigned. Cooldown is polled each second, and the poll raises a State change when
 * the cooldown runs out.
 */
using Legacy.Wellezo.Dravalin.EntityModel;
using Legacy.Wellezo.Dravalin.MarketV2Entity;
using UnityEngine;
using System.Collections.Generic;

public class VisitorExcursionCellViewModel : ViewModelBase
{
    /// <summary>
    /// Set from the first Initialize model; stays null when that model is absent or is not a
    /// VisitorSlotModel.
    /// </summary>
    private VisitorSlotModel _model;
    /// <summary>
    /// Last value returned by CooldownTimeLeft, starting at 0; compared with the new value to
    /// detect the cooldown crossing below zero.
    /// </summary>
    private int _cachedTime;

    public VisitorExcursionCellViewModel()
        : base()
    {
    }

    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        if (models != null && models.Length > 0)
        {
            _model = models[0] as VisitorSlotModel;
        }

        base.Initialize(parent, models);

        // Removing before adding keeps a repeated Initialize from registering the handler twice on
        // this static event; OnDestroy removes it again.
        CruiseShipContext.SlotAssigned -= CruiseShipContext_SlotAssigned;
        CruiseShipContext.SlotAssigned += CruiseShipContext_SlotAssigned;
    }

    protected override void OnDestroy()
    {
        CruiseShipContext.SlotAssigned -= CruiseShipContext_SlotAssigned;
    }

    /// <summary>
    /// Runs for every cell whenever any slot is assigned, so all cells refresh their bindings, not
    /// just the assigned one.
    /// </summary>
    private void CruiseShipContext_SlotAssigned(VisitorSlotModel obj)
    {
        NotifyPropertyChanged("State");
        NotifyPropertyChanged("HappinessReward");
        NotifyPropertyChanged("SlotCost");
        NotifyPropertyChanged("CooldownSkipCost");
        NotifyPropertyChanged("CooldownTimeLeft");
        NotifyPropertyChanged("VisitorName");
        NotifyPropertyChanged("VisitorHead");
        NotifyPropertyChanged("Tasks");
        NotifyPropertyChanged("SlotNumber");
        NotifyPropertyChanged("WasRecentlyBuyable");

        // Reference comparison, so only the cell holding the assigned slot model is told to play
        // the pulse.
        if (_model == obj)
        {
            NotifyPropertyChanged("ShouldPlayPulseAnimation");
        }
    }

    public VisitorSlotModel.VisitorSlotState State
    {
        get
        {
            return _model.State;
        }
    }

    public int HappinessReward
    {
        get
        {
            return _model.HappinessReward;
        }
    }
        
    public int SlotCost
    {
        get
        {
            return CruiseShipManager.Instance.MyContext.SlotCost;
        }
    }

    public int CooldownSkipCost
    {
        get
        {
            // Recomputed on each read from the seconds left, so the skip price falls as the
            // cooldown runs down.
            return SVFastFinish.GetFastFinishCost(CooldownTimeLeft, false);
        }
    }

    /// <summary>
    /// Observed once a second. With _cachedTime at 1 and a new value of -1, State is notified; the
    /// next read finds _cachedTime at -1 and does not notify again. Because _cachedTime starts at
    /// 0, a cooldown already over on the first read also notifies.
    /// </summary>
    [Observe(ObserveFrequency.Second)]
    public int CooldownTimeLeft
    {
        get
        {
            var tmp = (int)SVTime.SecondsUntil(_model.CooldownEndTimestamp);
            if (_cachedTime >= 0 && tmp < 0)
            {
                NotifyPropertyChanged("State");
            }

            _cachedTime = tmp;
            return _cachedTime;
        }
    }

    public string VisitorName
    {
        get
        {
            // Yields the first listed name, or an empty string when the model, visitor data or
            // name list is missing or empty.
            if (_model == null || _model.VisitorData == null || _model.VisitorData.visitorNames == null)
            {
                return string.Empty;
            }

            if (_model.VisitorData.visitorNames.Length == 0)
            {
                return string.Empty;
            }

            return _model.VisitorData.visitorNames[0];
        }
    }

    public GameObject VisitorHead
    {
        get
        {
            return _model.VisitorHeadVisual;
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

    public bool IsQuestExpired
    {
        get
        {
            // Visitors without a quest task always report false here and in IsQuestComplete.
            if (IsQuestVisitor == false)
            {
                return false;
            }

            return _model.IsQuestExpired();
        }
    }

    public bool IsQuestComplete
    {
        get
        {
            if (IsQuestVisitor == false)
            {
                return false;
            }
            return _model.IsQuestComplete;
        }
    }    

    public long QuestEndTimestamp
    {
        get
        {
            var entity = _model.MarketEntity as MarketV2EntityCruiseShipQuest;
            // 0 when the slot's market entity is not a cruise ship quest.
            return entity != null ? entity.QuestExpireTime : 0;
        }
    }

    public int QuestTimeLeft
    {
      get
        {
            // Quest time is capped by the excursion: 500 s of quest with 300 s of excursion left
            // returns 300. With no current cruise the excursion value is -1, so -1 is returned
            // whenever ts is 0 or more; a negative ts with a cruise running returns 0.
            var ts = (int)(QuestEndTimestamp - NetStatus.ServerTime);

            if (ExcursionTimeRemaining < ts)
            {
                return (int)ExcursionTimeRemaining;
            }
            
            if (ts < 0)
            {
                return 0;
            }

            return ts;
        }
    }

    public string QuestTimeLeftFormattedString
    {
        get
        {
            return SVTime.SecondsAsFormattedString(QuestTimeLeft, 2, "dhms%");
        }        
    }

    public long ExcursionTimeRemaining
    {
        get                
        {                         
            if (CruiseShipManager.Instance == null
                || CruiseShipManager.Instance.MyContext == null
                || CruiseShipManager.Instance.MyContext.CurrentCruise == null)
            {
                // -1 marks that the manager, its context or the current cruise is missing.
                return -1;
            }

            return CruiseShipManager.Instance.MyContext.CurrentCruise.ExcursionTimeRemaining;                  
        }             
    }

    /// <summary>
    /// Index i matches quest.tasks[i], the same order QuestTasksAmount uses, so progress[i] and
    /// amount[i] describe the same task.
    /// </summary>
    public int[] QuestTasksRuntimeProgress
    {
        get
        {
            if (IsQuestVisitor == false)
            {
                return new int[0];
            }

            var quest = _model.GetQuest();
            if (quest == null || quest.tasks == null)
            {
                return new int[0];
            }

            int[] progress = new int[quest.tasks.Length];

            for (int i = 0; i < quest.tasks.Length; i++)
            {
                progress[i] = quest.tasks[i].runtimeProgress;
            }

            return progress;
        }
    }

    public int[] QuestTasksAmount
    {
        get
        {
            if (IsQuestVisitor == false)
            {
                return new int[0];
            }

            var quest = _model.GetQuest();
            if (quest == null || quest.tasks == null)
            {
                return new int[0];
            }

            int[] amount = new int[quest.tasks.Length];

            for (int i = 0; i < quest.tasks.Length; i++)
            {
                amount[i] = quest.tasks[i].amount;
            }

            return amount;
        }
    }

    public string[] QuestDynamicTaskIds
    {
        get
        {
            var entity = _model.MarketEntity as MarketV2EntityCruiseShipQuest;
            // Empty array when the market entity is not a cruise ship quest; the icon and
            // localized description getters below follow the same rule.
            return entity != null ? entity.QuestTaskIds.ToArray() : new string[0];            
        }
    }

    public string[] QuestDynamicTaskIcons
    {
        get
        {
            var entity = _model.MarketEntity as MarketV2EntityCruiseShipQuest;
            return entity != null ? entity.QuestTaskIcons.ToArray() : new string[0];
        }
    }

    public string[] QuestTasksDescriptionLocalized
    {
        get
        {            
            var entity = _model.MarketEntity as MarketV2EntityCruiseShipQuest;
            return entity != null ? entity.QuestTasksLocalized.ToArray() : new string[0];
        }
    }

    public List<OrderTask> Tasks
    {
        get
        {
            return _model.Tasks;
        }
    }
    
    public bool IsFtueState
    {
        get
        {
            return CruiseShipManager.Instance.IsIntroFtueState();
        }
    }
    
    public string CruiseId
    {
        get
        {
            // Empty string when there is no context or no current cruise.
            return CruiseShipManager.Instance.MyContext == null ||
                     CruiseShipManager.Instance.MyContext.CurrentCruise == null
                     ? string.Empty
                     : CruiseShipManager.Instance.MyContext.CurrentCruise.Id;
        }
    }

    public int SlotNumber
    {
        get
        {
            return _model.Index;
        }
    }

    public bool WasRecentlyBuyable
    {
        get
        {
            return _model.WasRecentlyBuyable;
        }
    }

    public bool ShouldPlayPulseAnimation
    {
        get
        {
            // Always true; whether a cell pulses depends on which cells get this property notified
            // in the SlotAssigned handler.
            return true;
        }
    }

    /// <summary>
    /// Only an occupied slot pans the camera to its visitor, after which all dialogs are closed.
    /// </summary>
    public void PanToSelectedVisitor()
    {
        if (_model.State == VisitorSlotModel.VisitorSlotState.OCCUPIED)
        {
            _model.PanToVisitor(false);
            SVUIManager.Instance.CloseAllDialogs();
        }
    }

    /// <summary>
    /// Buying applies only to a locked slot; in any other state this does nothing.
    /// </summary>
    public void AddSlot()
    {
        if (_model.State == VisitorSlotModel.VisitorSlotState.LOCKED)
        {
            _model.BuySlot();
        }
    }

    /// <summary>
    /// Skipping applies only while the slot is in cooldown; otherwise this does nothing.
    /// </summary>
    public void SkipCooldown()
    {
        if (_model.State == VisitorSlotModel.VisitorSlotState.COOLDOWN)
        {
            _model.SkipCooldown();
        }
    }


}
