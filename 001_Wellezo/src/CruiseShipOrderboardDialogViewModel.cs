using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The board of the club's cruise orders in the cruise's main dialog: its cells show the orders
/// and select the one the order panel acts on. The board is read again as the club's orders change.
/// </summary>
public class CruiseShipOrderboardDialogViewModel : ViewModelBase
{
	private void Start()
	{
		if (!IsInitialized)
		{
			Initialize(null, null);
		}
	}

	public override void SubscribeToEvents()
	{
		AllianceMarketV2Manager.Refreshed += OnOrdersChanged;
		CruiseShipManager.NewOrder += OnOrderChanged;
		CruiseShipManager.ClaimedOrder += OnOrderChanged;
		CruiseShipManager.SkippedOrder += OnOrderChanged;
	}

	public override void UnsubscribeFromEvents()
	{
		AllianceMarketV2Manager.Refreshed -= OnOrdersChanged;
		CruiseShipManager.NewOrder -= OnOrderChanged;
		CruiseShipManager.ClaimedOrder -= OnOrderChanged;
		CruiseShipManager.SkippedOrder -= OnOrderChanged;
	}

	/// <summary>The orders on the club's board.</summary>
	public List<CruiseShipOrderModel> Orders
	{
		get { return CruiseShipManager.Instance == null ? new List<CruiseShipOrderModel>() : CruiseShipManager.Instance.CruiseShipOrders.Values.ToList(); }
	}

	private void OnOrdersChanged()
	{
		NotifyPropertyChanged("Orders");
	}

	private void OnOrderChanged(string orderId)
	{
		NotifyPropertyChanged("Orders");
	}
}
