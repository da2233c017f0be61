using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Cleans up after an ended event: every item the player holds whose cleanup expression is true
/// is taken away, and, with sellForCoins, paid for at its sell price. The cleanup dialog (the one
/// without coins when nothing was paid) then tells the player.
/// </summary>
public static class CleanUpManager
{
	/// <summary>Cleans up with one dialog, whether or not anything was paid.</summary>
	public static void InitiateCleanUp(string cleanupDialog, bool sellForCoins, ProtoThemedContent themedContent, Action onComplete)
	{
		InitiateCleanUp(cleanupDialog, cleanupDialog, sellForCoins, themedContent, onComplete);
	}

	/// <summary>Cleans up; with sellForCoins, anything cleaned up pays at least minCoins.</summary>
	public static void InitiateCleanUp(string cleanupDialog, string cleanupDialogWithNoCoin, bool sellForCoins, ProtoThemedContent themedContent, Action onComplete, int minCoins = 0)
	{
		int coins = 0;
		bool cleaned = false;
		foreach (KeyValuePair<string, int> held in InventoryHelper.Currency.Items.ToList())
		{
			ProtoInventoryItem item = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(held.Key);
			if (held.Value > 0 && item != null && item.eventCleanupExpression.EvaluateOrDefault(false))
			{
				InventoryHelper.Currency.Remove(held.Key, held.Value, "cleanup");
				coins += sellForCoins ? item.sellPrice * held.Value : 0;
				cleaned = true;
			}
		}
		coins = cleaned && sellForCoins ? Math.Max(coins, minCoins) : coins;
		if (coins > 0)
		{
			InventoryHelper.Currency.Add(GameProtoDatabase.GetSoftCostCurrencyName(), coins, "cleanup");
		}
		string dialog = coins > 0 ? cleanupDialog : cleanupDialogWithNoCoin;
		if (cleaned && !string.IsNullOrEmpty(dialog))
		{
			SVDialog prefab = SVUIManager.Instance.GetCustomDialogPrefab(dialog);
			if (prefab.GetComponent<ItemsCleanedUpViewModel>() == null)
			{
				prefab.gameObject.AddComponent<ItemsCleanedUpViewModel>();
			}
			SVUIManager.Instance.QueueOrOpenDialog(prefab, true);
		}
		if (onComplete != null)
		{
			onComplete();
		}
	}
}
