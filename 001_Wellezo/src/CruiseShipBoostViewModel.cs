/*
 * Drives the cruise happiness boost purchase dialog. It resolves the boost item from a fixed boost
 * config and shows its price. On a successful buy it tracks stats, adds one item to inventory,
 * raises CruiseBoostGranted and requests a save.
 */
using UnityEngine;

public class CruiseShipBoostViewModel : ViewModelBase 
{
	public static event System.Action CruiseBoostGranted;

	private BoostConfig _boostConfig = default(BoostConfig);
	private ProtoInventoryItem _boostItem = default(ProtoInventoryItem);

	public CruiseShipBoostViewModel() : base() {}

	override public void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		
		// If this config is missing, _boostItem stays null. PurchaseCost then falls back to its
		// default, and AddBoostToInventory does nothing.
		_boostConfig = DynamicBoostManager.Instance.GetConfigFromId("Social_Boost_Cruise_Happiness");
		if (_boostConfig != null)
		{
			_boostItem = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(_boostConfig.Data.item);
		}
	}

	public string PurchaseCost
	{
		get 
		{
			if (_boostItem != null && _boostItem.purchaseCosts != null)
			{
				// Only the first purchase cost entry is shown, and the same entry is charged in
				// AddBoostToInventory.
				return _boostItem.purchaseCosts[0].Value.ToString(); // Always Dsicounted
			}
			// The fallback price is "50" whenever the item or its cost list is null.
			return 50.ToString(); // Default cost.
		}
	}

	public void AddBoostToInventory()
	{
		SVDialog _viewDialog = this.GetComponent<SVDialog>();
		// An early return leaves the dialog open, since the close below is skipped.
		if (_boostItem == null)
		{
			return;
		}

		// The delegate runs on a successful purchase. Inventory is updated before
		// CruiseBoostGranted fires, so listeners already see the new item.
		InventoryHelper.BuyItemFlow(_boostItem.id, 1, _boostItem.purchaseCosts[0].Key, _boostItem.purchaseCosts[0].Value, InventoryHelper.Currency, delegate
		{
			// Successful, add to inventory.
			StatManager.Instance.TrackCount("game_actions", "Social_Boost", "purchase", _boostItem.id, 1);
			StatManager.Instance.TrackEconomy(_boostItem.purchaseCosts[0].Value, // Purchase Cost
			                                  _boostItem.purchaseCosts[0].Key, // Currency type
			                                  "outflow",	// Inflow or Outflow
			                                  "2x_happiness_boost",
			                                  "cruise_leaderboard",
			                                  string.Empty,
			                                  string.Empty);
			InventoryHelper.Currency.Add(_boostItem.id, 1, "CruiseBoost Purchase");
			if (CruiseBoostGranted != null)
			{
				CruiseBoostGranted();
			}
			SVGameManager.RequestSaveUserBlob();
		}, "Cruise_Boost_Purchase", true);

		// This close runs right after BuyItemFlow returns and does not depend on the delegate.
		if (_viewDialog != null)
		{
			_viewDialog.CloseDialog(false, false);
		}
	}
}
