using System;

/// <summary>
/// The order panel of the cruise board: it shows the order selected on the board and claims it;
/// the board's cells hold their selection while a claim is in progress.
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
}
