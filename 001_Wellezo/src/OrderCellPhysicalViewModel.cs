using UnityEngine;
using Wellezo.Core.Util;
using Wellezo.Dravalin.Util;
using Wellezo.Dravalin.UI.Binding;

/// <summary>
/// Order cell that lives inside a composite orderboard cell, which supplies _parentModel and
/// _orderIndex before Awake and Start run.
/// </summary>
public class OrderCellPhysicalViewModel : OrderCellViewModel
{
    // Private Members ==========
	public OrderboardPhysicalViewModel _parentModel	=	null;
	public int	_orderIndex							=	0;
    private bool _orderExists                       =   false;

     // Private Helpers ==========
    protected string ORDER_EXISTS_PROPERTY          =   "OrderExists"; 
    // ==========================

    // Initialization ============
    /*
     *	NOTE:
     *	This version of the order cell expects to be a child of the composite
     *	orderboard cell (that def will hold the _parentModel and _orderIndex values) to
     *	create the cell viewModels properly.
    */
	public void Awake()
	{
		if (_parentModel != null)
        {
            // Subscribed in Awake so a refresh of the board's models reaches this cell even before
            // Start has built its first model.
            _parentModel.ModelsUpdated += HandleModelsUpdated;
        }
	}

	public void Start()
	{
		// The cell builds its own model only when nothing initialized it earlier, so a refresh
		// that already ran in HandleModelsUpdated is not overwritten.
		if (_parentModel != null && _model == null && !IsInitialized)
		{
			var newOrderModel = new OrderModel(_parentModel.OrderboardId, _orderIndex);
			_orderExists = true;
			Initialize(_parentModel, newOrderModel);

            // Make sure the OrderExists property is accounted for on initialization
            this.NotifyPropertyChanged(ORDER_EXISTS_PROPERTY);
		}
	}

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (_parentModel != null)
        {
            // Unsubscribing here matters because the parent outlives the cell; a leftover handler
            // would fire on a destroyed object.
            _parentModel.ModelsUpdated -= HandleModelsUpdated;
        }
        _parentModel = null;
    }
    
    public void HandleModelsUpdated()
    {
        OrderModel[] orderModels = _parentModel.CurrentOrderModels;
        // An index past the end of the current models leaves the old model and OrderExists
        // unchanged.
        if (_orderIndex < orderModels.Length)
        {
            //All we need to do is point at the new order model!
            DeregisterModelCallbacks();

            _orderExists = true;
            Initialize(_parentModel, orderModels[_orderIndex]);
            this.NotifyPropertyChanged(COMPLETABLE_PROPERTY);
            this.NotifyPropertyChanged(SKIPPED_PROPERTY);
            this.NotifyPropertyChanged(ORDER_EXISTS_PROPERTY);
            this.NotifyPropertyChanged(RUSHED_PROPERTY);
        }
    }
    // ==========================
    
	// Properties ===============
    public bool OrderExists
    {
        get { return _orderExists; }
    }
	// ==========================

}
