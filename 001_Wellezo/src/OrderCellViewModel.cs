/*
 * Presents one order slot of an orderboard to data binding. Initialize takes an OrderModel,
 * subscribes to that model's events and to the static board-wide skip and adjust events, then
 * refreshes the state flags. Each handler only raises property-change notifications, and the bound
 * view re-reads the getters, which all read through _model and return 0 or false while it is null.
 * OnDestroy removes every subscription. Subclasses can rebind to a new model by calling
 * DeregisterModelCallbacks before Initialize again. Selection is broadcast through the static
 * OrderSelected event.
 */
using UnityEngine;
using System;
using Wellezo.HasherCore;
using Wellezo.Core.Util;
using Wellezo.Dravalin.Util;
using Wellezo.Dravalin.UI.Binding;

public class OrderCellViewModel : ViewModelBase
{
    // Private Constants =======
    private const int REQUIRED_ARGUMENT_COUNT   =   1;
    // =========================

    // Private Members ==========
    protected OrderModel _model                     =   null;

     // Private Helpers ==========
    protected const string COIN_AMOUNT_PROPERTY     =   "CoinAmt";
    /// <summary>
    /// Each string is the name of a property of this class. If a property is renamed without its
    /// constant, its notifications point at a name the class no longer exposes.
    /// </summary>
    protected const string XP_AMOUNT_PROPERTY       =   "XpAmt";
    protected const string LAVA_ROCK_AMOUNT_PROPERTY =  "LavaRockAmt";
    protected const string SPECIAL_AMOUNT_PROPERTY  =   "SpecialAmt";
    protected const string HAS_LAVA_ROCK_PROPERTY   =   "HasLavaRockReward";
    protected const string HAS_SHELL_PROPERTY       =   "HasShellReward";

    protected const string COMPLETABLE_PROPERTY     =   "IsCompletable";
    protected const string SELECTED_PROPERTY        =   "IsSelected";
    protected const string SKIPPED_PROPERTY         =   "IsSkipped";
    protected const string RUSHED_PROPERTY          =   "IsRushed";
    // ==========================

    // Events ====================
    public static event OrderboardOrderEvent OrderSelected;
    
    /// <summary>
    /// Passes the board id, current order and slot index. Nothing is raised when there are no
    /// subscribers or no model is bound.
    /// </summary>
    protected void RaiseSelected()
    {
        if (OrderCellViewModel.OrderSelected != null && _model != null)
        {
            OrderCellViewModel.OrderSelected(_model.OrderboardId, _model.CurrentOrder, _model.Index);
        }
    }
    // ==========================

    // Initialization ============
    public OrderCellViewModel()
    {

    }
    
    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        // A first argument that is not an OrderModel (null included) leaves the cell unbound and
        // skips base.Initialize.
        if ( models.Length < REQUIRED_ARGUMENT_COUNT || !(models[0] is OrderModel) || models[0] == null)
        { return; }

        _model                  =   models[0] as OrderModel;
        // These model subscriptions are added without a prior removal. Rebinding the same instance
        // therefore needs DeregisterModelCallbacks first, or each handler runs twice.
        _model.OrderReplacedHandler                 +=  HandleOrderUpdated;
        _model.ItemCountChangedHandler              +=  HandleCompletabilityChanged;
        _model.SelectionChangedHandler              +=  HandleSelectionChanged;
        // Removing before adding keeps at most one subscription per instance to each static event,
        // however often Initialize runs. The static events keep the instance referenced until
        // OnDestroy removes it.
        AbstractOrderboard.OrderSkipped             -= HandleOrderSkipped;
        AbstractOrderboard.OrderSkipped             += HandleOrderSkipped;
        Orderboard.OrdersAdjusted                   -= HandleOrdersAdjusted;
        Orderboard.OrdersAdjusted                   += HandleOrdersAdjusted;

        base.Initialize(parent, models);

        // Only the state flags are refreshed here. Reward amounts are re-announced when the model
        // reports a replaced order.
        this.NotifyPropertyChanged(COMPLETABLE_PROPERTY);
        this.NotifyPropertyChanged(SELECTED_PROPERTY);
        this.NotifyPropertyChanged(SKIPPED_PROPERTY);
        this.NotifyPropertyChanged(RUSHED_PROPERTY);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // The static events would otherwise keep calling into a destroyed view model.
        AbstractOrderboard.OrderSkipped                 -=  HandleOrderSkipped;
        Orderboard.OrdersAdjusted                       -=  HandleOrdersAdjusted;
        DeregisterModelCallbacks();
    }


    /// <summary>
    /// Clears _model as well, so until the next Initialize every property reports its default and
    /// the static-event handlers ignore all events.
    /// </summary>
    protected void DeregisterModelCallbacks()
    {
        if (_model != null)
        {
            _model.OrderReplacedHandler                 -=  HandleOrderUpdated;
            _model.ItemCountChangedHandler              -=  HandleCompletabilityChanged;
            _model.SelectionChangedHandler              -=  HandleSelectionChanged;
            _model = null;
        }
    }
    // =========================

    // Order Model Update Handlers ==========
    private void HandleOrderUpdated()
    {
        // A replaced order can change every reward value and the skip/rush state. Completability
        // and selection are left to their own model events.
        this.NotifyPropertyChanged(HAS_SHELL_PROPERTY);
        this.NotifyPropertyChanged(HAS_LAVA_ROCK_PROPERTY);
        this.NotifyPropertyChanged(COIN_AMOUNT_PROPERTY);
        this.NotifyPropertyChanged(XP_AMOUNT_PROPERTY);
        this.NotifyPropertyChanged(LAVA_ROCK_AMOUNT_PROPERTY);
        this.NotifyPropertyChanged(SPECIAL_AMOUNT_PROPERTY);
        this.NotifyPropertyChanged(SKIPPED_PROPERTY);
        this.NotifyPropertyChanged(RUSHED_PROPERTY);
    }
   
    private void HandleCompletabilityChanged()
    {
        this.NotifyPropertyChanged(COMPLETABLE_PROPERTY);
    }

    private void HandleSelectionChanged()
    {
        this.NotifyPropertyChanged(SELECTED_PROPERTY);
    }

	private void HandleOrderSkipped(string orderboardId, Order order, int index)
    {
        // Static events fire for every board and slot, so only an event whose board id and index
        // both match this cell's model triggers a refresh.
        if(_model != null && orderboardId == _model.OrderboardId && index == _model.Index)
        {
            this.NotifyPropertyChanged(SKIPPED_PROPERTY);
            this.NotifyPropertyChanged(RUSHED_PROPERTY);
        }
	}

	private void HandleOrdersAdjusted(string orderboardId, Order order, int index)
    {
        if(_model != null && orderboardId == _model.OrderboardId && index == _model.Index)
        {
            // Writes true straight into the model rather than recomputing it, then tells the view
            // to re-read IsCompletable.
            _model.HasEnoughItems = true;
            this.NotifyPropertyChanged(COMPLETABLE_PROPERTY);
        }
    }

    private void HandleRushedChanged()
    {
        this.NotifyPropertyChanged(RUSHED_PROPERTY);
    }
    // ==========================

    // Properties ===============
    public int CoinAmt
    {
        get
        { 
            int retVal    = 0; 

            if (_model != null && _model.CurrentOrder != null) 
            {
                retVal    = _model.CurrentOrder.CoinAmt;
            }
            return retVal;
        }
    }

    /// <summary>
    /// Compares the unboosted value with the possibly boosted CoinAmt. For example, 150 coins from
    /// an unboosted 100 gives true. With no order, both values are 0, so the result is false.
    /// </summary>
    public bool IsCointAmtBoosted
    {
        get
        {
            int unboostedCoinAmt    =   0;
            if (_model != null && _model.CurrentOrder != null)
            {
                unboostedCoinAmt    =   _model.CurrentOrder.UnboostedCoinAmt;
            }

            if (unboostedCoinAmt != this.CoinAmt)
            {
                return true;
            }

            return false;
        }
    }

    public int XpAmt   
    { 
        get
        { 
            int retVal  = 0;
            
            if (_model != null && _model.CurrentOrder != null) 
            {    
                retVal  = _model.CurrentOrder.XpAmt;
            }
            return retVal; 
        }
    }

    /// <summary>
    /// Gets the amount of lava rock rewards
    /// </summary>
    public int LavaRockAmt
    {
        get
        {
            int retVal = 0;

            if (_model != null && _model.CurrentOrder != null) 
            {    
                retVal = _model.CurrentOrder.LavaRockReward;
            }

            return retVal;
        }
    }

    /// <summary>
    /// Same rule for XP: any difference between UnboostedXpAmt and XpAmt counts as boosted, whether
    /// it is higher or lower.
    /// </summary>
    public bool IsXpAmtBoosted
    {
        get
        {
            int unboostedXpAmt  = 0;

            if (_model != null && _model.CurrentOrder != null) 
            {
                unboostedXpAmt  = _model.CurrentOrder.UnboostedXpAmt;
            }

            if (unboostedXpAmt != this.XpAmt)
            {
                return true;
            }

            return false;
        }
    }

    public int SpecialAmt 
    { 
        get
        { 
            int retVal  = 0;
            if (_model != null && _model.CurrentOrder != null) 
            {    
                retVal  = _model.CurrentOrder.SpecialAmt;
            }

            return retVal;
        }
    }

    /// <summary>
    /// Same rule for the special amount: SpecialAmt 5 against UnboostedSpecialAmt 5 gives false.
    /// </summary>
    public bool IsSpecialAmtBoosted
    {
        get
        {
            int unboostedSpecialAmt  = 0;

            if (_model != null && _model.CurrentOrder != null) 
            {
                unboostedSpecialAmt  = _model.CurrentOrder.UnboostedSpecialAmt;
            }

            if (unboostedSpecialAmt != this.SpecialAmt)
            {
                return true;
            }

            return false;
        }
    }

    public bool HasLavaRockReward
    {
        get
        {
            bool retVal = false;

            if (_model != null && _model.CurrentOrder != null) 
            {    
                retVal  = _model.CurrentOrder.HasLavaRockReward;
            }

            return retVal;
        }
    }

    public bool HasShellReward
    {
        get
        {
            bool retVal = false;

            if (_model != null && _model.CurrentOrder != null)
            {
                retVal = _model.CurrentOrder.HasSpecialReward;
            }

            return retVal;
        }
    }

    public bool IsCompletable                   { get { return _model != null ? _model.HasEnoughItems : false; } }

    /// <summary>
    /// Counts the reward kinds: 1 when the order has neither extra reward, plus 1 for a shell and
    /// plus 2 for lava rock. So lava rock alone gives 3 and both give 4.
    /// </summary>
    public int NoOfRewards
    {
        get
        {
            if (HasShellReward && HasLavaRockReward)
            {
                return 4;
            }
            else if (HasLavaRockReward)
            {
                return 3;
            }
            else if (HasShellReward)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }
    }

    public bool IsSelected                      { get { return _model != null ? _model.IsSelected : false; } }
    /// <summary>
    /// Reports whether the current order is in skip cooldown.
    /// </summary>
    public bool IsSkipped
    { 
        get
        {
            bool retVal =   false;

            if (_model != null && _model.CurrentOrder != null) 
            {    
                retVal  = _model.CurrentOrder.IsInSkipCooldown;
            }
            
            return retVal;
        }
    }
    public bool IsRushed                        
    { 
        get
        {
            bool retVal = false;

            if (_model != null && _model.CurrentOrder != null) 
            {
                // Skip cooldown takes precedence over the rush flag. A rushed order that is in
                // cooldown reads false, which is why skip events also notify IsRushed.
                retVal = _model.CurrentOrder.IsRushed && !_model.CurrentOrder.IsInSkipCooldown;
            }

            return retVal;
        }
    } 
    // ==========================

    public void NotifyOrderSelected()
    {
        // Public entry point for the view. It does not change selection state itself; it only
        // broadcasts the bound order.
        RaiseSelected();
    }
}
