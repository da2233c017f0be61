/*
 * Fills a shop card for treasure-hunting nets and handles buying them. Setup adjusts the costs
 * through TreasureHuntingManager and switches between single-net and pack display. It also sets
 * the icon, first cost, search duration and the background for the net type. OnClickPurchase
 * handles three cases: hard currency behind a confirmation callback, direct deduction of items
 * already held, or a buy-through toaster whose callback charges hard currency for what is missing.
 * Each successful path ends in GrantNet.
 */
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.ZLocalization;
using UnityEngine;


public class TreasureHuntingBuyMoreNetsCard : MonoBehaviour
{
	public UISprite Icon;
	public UILabel NameLabel;
	public GameObject[] NetBackgrounds;
	public UISprite CostIcon;
	public UILabel CostAmount;
	public UILabel DescriptionLabel;
	public GameObject DiscountGroup;
	public UILabel DiscountLabel;
	public UILabel PackLabel;
	private string _netType;
	/// <summary>
	/// Built by Setup and read by every purchase path, so Setup must run before OnClickPurchase.
	/// </summary>
	private KeyValuePair<string, int>[] _purchaseCosts;
	private int _amt;
	private const string TrackingName = "treasure_hunting_buymorenets";
	
	/// <summary>
	/// Matches NetBackgrounds index by index. Only the background whose net type equals the card's
	/// is shown, so NetBackgrounds needs at least this many entries.
	/// </summary>
	public string[] NetTypes = new[]
		{
		"Net_Common_01",
		"Net_Uncommon_01",
		"Net_Rare_01"
		};
	
	public void Setup(string netType, KeyValuePair<string, int>[] purchaseCosts, string packName = null, int amt = 1)
	{
		_netType = netType;
		_amt = amt;
		
		// Fills a new array, leaving the caller's untouched. Each amount is passed through
		// getNetCost together with the net type and cost key.
		_purchaseCosts = new KeyValuePair<string, int>[purchaseCosts.Length];
		for (int i = 0; i < purchaseCosts.Length; i++)
		{
			var item = purchaseCosts[i];
			_purchaseCosts[i] = new KeyValuePair<string, int>(item.Key, TreasureHuntingManager.getNetCost(_netType, item.Value, item.Key));
		}

		var protoItem = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(netType);
		// A non-empty pack name shows the pack and discount labels and takes the name from the
		// pack item. Otherwise those labels are hidden and the net's own name is used.
		bool useingDiscount = !string.IsNullOrEmpty(packName);
		
		if (useingDiscount)
		{
			if (PackLabel != null)
			{
				var netDiscount = 5;
				PackLabel.gameObject.SetActive(true);
				PackLabel.text = ZLoc.T2("Dialogs", "LighthouseNet_Card_NetAmountLabel", "amount", WellezoConvert.ToStringInvariant(netDiscount));
			}
			if (DiscountGroup != null)
			{
				DiscountGroup.SetActive(true);
			}
			
			if (DiscountLabel != null)
			{
				var discount = 10;
				DiscountLabel.gameObject.SetActive(true);
				DiscountLabel.text = ZLoc.T2("Dialogs", "LighthouseNet_Card_DiscountLabel", "amount", WellezoConvert.ToStringInvariant(discount));
			}
			
			var protoPackItem = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(packName);
			NameLabel.text = protoPackItem.GetItemName();
		}
		else
		{
			NameLabel.text = protoItem.GetItemName();

			if (PackLabel != null)
			{
				PackLabel.gameObject.SetActive(false);
			}

			if (DiscountLabel != null)
			{
				DiscountLabel.gameObject.SetActive(false);
			}
			
			if (DiscountGroup != null)
			{
				DiscountGroup.gameObject.SetActive(false);
			}
		}
		
		// Uses the net's icon even when a pack is shown.
		UIHelper.SetIcon(protoItem.icon, Icon);
		
		// Only the first cost entry is displayed and charged here, so purchaseCosts needs at least
		// one entry.
		string costType = _purchaseCosts[0].Key;
		int costAmount = _purchaseCosts[0].Value;
		var costItem = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(costType);
		
		if (DescriptionLabel != null)
		{
			DescriptionLabel.text = ZLoc.T2("Dialogs",
			                                "LighthouseNet_CardTimes",
			                                "time",
			                                SVTime.SecondsAsFormattedString(TreasureHuntingManager.Instance.GetSearchToolDuration(_netType), 2));
		}
		
		// If the cost item is not found, CostIcon is left as it was, but the amount is still
		// written.
		if (costItem != null)
		{
			UIHelper.SetIcon(costItem.icon, CostIcon);
		}
		
		CostAmount.text = WellezoConvert.ToStringInvariant(costAmount);
		
		for (int i = 0; i < NetTypes.Length; i++)
		{
			bool active = netType == NetTypes[i];
			NetBackgrounds[i].SetActive(active);
		}
	}
	
	public void OnClickPurchase()
	{
		string costType = _purchaseCosts[0].Key;
		int costAmount = _purchaseCosts[0].Value;
		
		var inventory = InventoryHelper.Currency;
		var hardCurrency = (string)SVProtoDatabase.GetSetting("HardCostCurrency");
		
		// A short balance only raises the need-more-premium notice. Otherwise removal, tracking
		// and the grant all run inside the callback given to ConfirmCurrencyDeduction.
		if (costType == hardCurrency)
		{
			// Purchasing with Diamonds.
			
			var diamondBalance = inventory.GetCount(hardCurrency);
			if (diamondBalance < costAmount)
			{
				SVEngineNotifications.RaiseNeedMorePremiumCurrency("treasure_hunting", TrackingName, costAmount);
			}
			else
			{
				InventoryHelper.ConfirmCurrencyDeduction(hardCurrency,
				                                         costAmount,
				                                         inventory,
				                                         TrackingName,
				                                         () => 
				                                         {
															inventory.Remove(hardCurrency, costAmount, TrackingName, "Treasure hunting buy more nets purchase");
															StatManager.Instance.TrackEconomy(-costAmount, costType, "outflow", "treasure_hunting", "buy_more_nets", _netType);
															GrantNet();
				                                         });
			}
		}
		else if (InventoryHelper.CheckItems(_purchaseCosts, inventory))
		{
			int unused1 = 0;
			InventoryHelper.DeductRequirements(_purchaseCosts, inventory, ref unused1, null, TrackingName);
			InventoryHelper.AddProgress();
			StatManager.Instance.TrackEconomy(-costAmount, costType, "outflow", "treasure_hunting", "buy_more_nets", _netType);
			GrantNet();
		}
		else
		{
			// BUY THROUGH
			string buyThroughLabel;
			var protoCostItem = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(costType);

			var softCurrency = (string)SVProtoDatabase.GetSetting("SoftCostCurrency");
			// Soft currency has its own buy-through text key; any other cost item uses the generic
			// key.
			if (softCurrency == costType)
			{
				buyThroughLabel = ZLoc.T2("Dialogs", "TreasureHunting_BuyThroughCoins", "itemName", protoCostItem.GetItemNameToken());
			}
			else
			{
				buyThroughLabel = ZLoc.T2("Dialogs", "TreasureHunting_BuyThrough", "itemName", protoCostItem.GetItemNameToken());
			}
			
			// Computes the price of what the inventory still lacks, which is shown in the buyout
			// toaster.
			int buyThroughAmount = InventoryHelper.GetRemainingItemsCost(_purchaseCosts, inventory);
			
			ToasterHelper.ShowBuyoutToaster(buyThroughLabel, string.Empty, buyThroughAmount, BuyThroughCallback, true);
		}
	}

	private void BuyThroughCallback()
	{
		var inventory = InventoryHelper.Currency;
		
		SVToaster.DismissAllToasters();	// dismiss buy through toaster
		
		// Recomputed when the callback runs, so the price reflects the inventory at that moment
		// rather than when the toaster opened.
		var costAmount = InventoryHelper.GetRemainingItemsCost(_purchaseCosts, inventory);
		var hardCurrency = (string)SVProtoDatabase.GetSetting("HardCostCurrency");
		if (inventory.GetCount(hardCurrency) < costAmount)
		{
			SVEngineNotifications.RaiseNeedMorePremiumCurrency("treasure_hunting", TrackingName, costAmount);
		}
		else
		{
			int crownCost = InventoryHelper.GetRemainingItemsCost(_purchaseCosts, inventory);
			InventoryHelper.ConfirmCurrencyDeduction(hardCurrency,
			                                         crownCost,
			                                         inventory,
			                                         TrackingName,
			                                         () => 
			                                         {
														inventory.Remove(hardCurrency, crownCost, TrackingName, "Treasure hunting more nets buy through");
														StatManager.Instance.TrackEconomy(-crownCost, hardCurrency, "outflow", "treasure_hunting", "buy_more_nets", _netType);
														GrantNet();
			                                         });
			
		}
	}

	private void GrantNet()
	{
		// Plays the reward animation for _amt nets of _netType, starting from the card icon.
		UIHelper.DooberReward(_netType, _amt, Icon.transform.position);

		SVDialog dialog = null;

		// Walks up from this transform to the nearest ancestor that has an SVDialog.
		for (Transform t = transform; dialog == null && t != null; t = t.parent)
		{
			dialog = t.gameObject.GetComponent<SVDialog>();
		}
	}
}
