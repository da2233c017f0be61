using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The player's inventories and the rules for spending from them. ItemManager keeps them in the
/// player's save.
/// </summary>
public static class InventoryHelper
{
	public static readonly SVInventory Currency = new SVInventory("currency");
	public static readonly SVInventory Flags = new SVInventory("flags");
	public static readonly SVInventory Doobers = new SVInventory("doobers");
	public static readonly SVInventory GrantedMarketItems = new SVInventory("grantedMarketItems");

	/// <summary>How many spends the player has made from requirements (the save's progress).</summary>
	public static int Progress { get; private set; }

	public static IEnumerable<SVInventory> All
	{
		get { return new[] { Currency, Flags, Doobers, GrantedMarketItems }; }
	}

	public static SVInventory ByName(string inventoryName)
	{
		return All.FirstOrDefault(i => i.GetName() == inventoryName);
	}

	public static int GetFlag(string name)
	{
		return Flags.GetCount(name);
	}

	public static void SetFlag(string name, int value)
	{
		Flags.Set(name, value, false);
	}

	/// <summary>Raises the item in the named inventory up to amount if it is below it.</summary>
	public static void SetItemMinimumTo(string inventoryName, string itemId, int amount, string source)
	{
		SVInventory inventory = ByName(inventoryName);
		if (inventory != null && inventory.GetCount(itemId) < amount)
		{
			inventory.Add(itemId, amount - inventory.GetCount(itemId), source, true, null, true);
		}
	}

	public static bool CheckItems(IEnumerable<KeyValuePair<string, int>> items, SVInventory inventory)
	{
		return items.All(item => inventory.GetCount(item.Key) >= item.Value);
	}

	/// <summary>
	/// The premium currency that buys what is missing: each missing unit of an item at its
	/// hardCashPrice (at least 1), plus extra.
	/// </summary>
	public static int GetRemainingItemsCost(IEnumerable<KeyValuePair<string, int>> costs, SVInventory inventory, int extra = 0)
	{
		int total = extra;
		foreach (KeyValuePair<string, int> cost in costs)
		{
			int missing = Math.Max(0, cost.Value - inventory.GetCount(cost.Key));
			ProtoInventoryItem item = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(cost.Key);
			total += missing * Math.Max(1, item == null ? 1 : item.hardCashPrice);
		}
		return total;
	}

	/// <summary>Takes the requirements away at once; refused (false, nothing taken) when the player lacks any.</summary>
	public static bool DeductRequirements(IEnumerable<KeyValuePair<string, int>> items, SVInventory inventory, string source, int extra)
	{
		int deducted = 0;
		return DeductRequirements(items, inventory, ref deducted, null, source);
	}

	/// <summary>As DeductRequirements; deducted gets the number of units taken.</summary>
	public static bool DeductRequirements(IEnumerable<KeyValuePair<string, int>> items, SVInventory inventory, ref int deducted, object context, string source)
	{
		KeyValuePair<string, int>[] requirements = items.ToArray();
		if (!CheckItems(requirements, inventory))
		{
			return false;
		}
		foreach (KeyValuePair<string, int> item in requirements)
		{
			inventory.Remove(item.Key, item.Value, source);
			deducted += item.Value;
		}
		return true;
	}

	/// <summary>Counts one more spend towards the save's progress.</summary>
	public static void AddProgress()
	{
		Progress++;
		SVGameManager.RequestSaveUserBlob();
	}

	internal static void RestoreProgress(int progress)
	{
		Progress = progress;
	}

	/// <summary>
	/// Asks the player to confirm spending amount of the currency; only the confirmation runs
	/// onConfirm, which does the spending. A player who can't pay is offered more of the premium
	/// currency instead, and onCancel runs when that offer closes.
	/// </summary>
	public static void ConfirmCurrencyDeduction(string currency, int amount, SVInventory inventory, string trackingName, Action onConfirm, Action onCancel = null)
	{
		if (inventory.GetCount(currency) < amount)
		{
			SVEngineNotifications.RaiseNeedMorePremiumCurrency(trackingName, currency, amount - inventory.GetCount(currency), onCancel);
			return;
		}
		SVGenericMultifunctionDialog dialog = SVGenericMultifunctionDialog.OpenLocalized("ConfirmSpend_Title", "ConfirmSpend_Body", "ConfirmSpend_Yes", "ConfirmSpend_No");
		dialog.SetLocReplacements(new Dictionary<string, object> { { "amount", amount }, { "currency", currency } });
		dialog.DismissOnAnyButton = true;
		dialog.SetButtonCallbacks(onConfirm, onCancel);
	}

	/// <summary>
	/// Buys amount of the item for cost of the currency: refused (with the offer of more premium
	/// currency) when the player can't pay, else the cost is taken and onSuccess runs, which grants
	/// the item.
	/// </summary>
	public static bool BuyItemFlow(string itemId, int amount, string costCurrency, int cost, SVInventory inventory, Action onSuccess, string trackingName, bool offerMoreCurrency)
	{
		if (!inventory.Remove(costCurrency, cost, trackingName, itemId))
		{
			if (offerMoreCurrency)
			{
				SVEngineNotifications.RaiseNeedMorePremiumCurrency(trackingName, itemId, cost - inventory.GetCount(costCurrency));
			}
			return false;
		}
		onSuccess?.Invoke();
		return true;
	}
}
