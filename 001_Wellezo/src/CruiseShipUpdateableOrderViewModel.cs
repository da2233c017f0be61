using System;
using System.Linq;

/// <summary>
/// The order panel of the cruise board: it shows the order selected on the board and claims or
/// skips it, and fills or trashes the order of the player's longest-waiting visitor; the board's
/// cells hold their selection while a claim is in progress.
/// </summary>
public class CruiseShipUpdateableOrderViewModel : ViewModelBase
{
	public static event Action<bool> OnClaimingOrder;

	public CruiseShipOrderModel SelectedOrder { get; private set; }

	public void Awake()
	{
		CriuseShipBaseModel.OnSelected += OnSelected;
	}

	protected override void OnDestroy()
	{
		CriuseShipBaseModel.OnSelected -= OnSelected;
		base.OnDestroy();
	}

	private void OnSelected(CruiseShipOrderModel order)
	{
		SelectedOrder = order;
		NotifyPropertyChanged("SelectedOrder");
	}

	/// <summary>Claims the selected order into a visitor slot.</summary>
	public void ClaimOrder()
	{
		if (SelectedOrder == null || CruiseShipManager.Instance == null)
		{
			return;
		}
		if (OnClaimingOrder != null)
		{
			OnClaimingOrder(true);
		}
		CruiseShipManager.Instance.ClaimOrder(SelectedOrder, delegate (bool claimed)
		{
			if (OnClaimingOrder != null)
			{
				OnClaimingOrder(false);
			}
			if (claimed)
			{
				SelectedOrder = null;
				NotifyPropertyChanged("SelectedOrder");
			}
		});
	}

	/// <summary>The order of the player's first occupied visitor slot, the visitor who waited longest.</summary>
	public CruiseShipOrderModel ClaimedOrder
	{
		get
		{
			VisitorSlotModel slot = CruiseShipManager.Instance == null ? null : CruiseShipManager.Instance.MyContext.Slots.FirstOrDefault(s => s.MarketEntity != null);
			return slot == null ? null : new CruiseShipOrderModel(slot.MarketEntity);
		}
	}

	/// <summary>Fills the claimed order when the player holds the items it asks for.</summary>
	public void FillOrder()
	{
		CruiseShipOrderModel order = ClaimedOrder;
		if (order == null || !order.CanCompleteOrder())
		{
			return;
		}
		CruiseShipManager.Instance.CompleteOrder(order.OrderId, OnOrderDone);
	}

	/// <summary>Skips the selected order on the board (paid while it cools down).</summary>
	public void SkipOrder()
	{
		if (SelectedOrder == null || CruiseShipManager.Instance == null)
		{
			return;
		}
		CruiseShipManager.Instance.SkipOrder(SelectedOrder.OrderId, delegate (bool skipped)
		{
			if (skipped)
			{
				SelectedOrder = null;
				NotifyPropertyChanged("SelectedOrder");
			}
		});
	}

	/// <summary>Trashes the claimed order, freeing its visitor slot.</summary>
	public void TrashOrder()
	{
		CruiseShipOrderModel order = ClaimedOrder;
		if (order == null)
		{
			return;
		}
		CruiseShipManager.Instance.Trash(order.OrderId, OnOrderDone);
	}

	private void OnOrderDone(bool done)
	{
		if (done)
		{
			NotifyPropertyChanged("ClaimedOrder");
		}
	}
}
