using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's items: looks item data up and keeps the player's inventories in the save. A new
/// player starts with the StartingCoins setting's amount of the soft currency.
/// </summary>
public class ItemManager : MonoBehaviour, IUserBlobCallbacks2, IUserBlobProgressCallbacks
{
	public static ItemManager Instance { get; private set; }

	private readonly HashSet<string> _announcedUnlocks = new HashSet<string>();

	public void Awake()
	{
		if (Instance == this)
		{
			return;
		}
		Instance = this;
		SVGameManager.Instance.RegisterComponentForUserBlob(this);
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public ProtoInventoryItem GetItem(string itemId)
	{
		return SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(itemId);
	}

	/// <summary>The ids of the items made at a place (source1 to 3, the mill or an expansion) or in a place group.</summary>
	public List<string> GetItemsByLocationOrLocationGroup(string id)
	{
		return SVProtoDatabase.GetDataByType<ProtoInventoryItem>(true).Values
			.Where(i => new[] { i.source1, i.source2, i.source3, i.millSource, i.expansion1, i.expansion2 }.Contains(id))
			.Select(i => i.id).ToList();
	}

	/// <summary>Tells the market about every item the player's level has unlocked since the last check.</summary>
	public void CheckForAndNotifyOfMarketUnlocks()
	{
		int level = SVLevelManager.Instance == null ? 1 : SVLevelManager.Instance.Level;
		foreach (ProtoInventoryItem item in SVProtoDatabase.GetDataByType<ProtoInventoryItem>(true).Values)
		{
			if (item.levelUnlock > 0 && item.levelUnlock <= level && _announcedUnlocks.Add(item.id))
			{
				SVAlertManager.AddAlert("unlock_" + item.id, "Market", "ItemManager");
			}
		}
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		foreach (SVInventory inventory in InventoryHelper.All)
		{
			data.Add(inventory.GetName(), inventory.GetBlobDataToSave());
		}
		data.Add("progress", InventoryHelper.Progress);
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		foreach (SVInventory inventory in InventoryHelper.All)
		{
			inventory.RestoreFromBlobData(membersAndValues.GetDictionary(inventory.GetName()) ?? new Dictionary<string, object>());
		}
		InventoryHelper.RestoreProgress(membersAndValues.GetOrDefault("progress", 0));
		if (!membersAndValues.ContainsKey(InventoryHelper.Currency.GetName()))
		{
			InventoryHelper.Currency.Add(GameProtoDatabase.GetSoftCostCurrencyName(), SVProtoDatabase.GetSettingOrDefault("StartingCoins", 0), "starting_coins");
		}
	}

	public int GetBlobProgressToSave()
	{
		return InventoryHelper.Progress;
	}

	public int GetBlobSubProgressToSave()
	{
		return InventoryHelper.Currency.Items.Count;
	}

	public Dictionary<string, object> GetBlobProgressDetailsToSave()
	{
		return InventoryHelper.Currency.Items.ToDictionary(i => i.Key, i => (object)i.Value);
	}
}
