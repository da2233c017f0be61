using System;
using System.Collections.Generic;

/// <summary>
/// One of the player's inventories (currencies and items, flags, uncollected doobers, granted
/// market items): counts by item id. A change raises ResourceChanged with the inventory's name and
/// asks for a save; a removal the player can't cover is refused.
/// </summary>
public class SVInventory
{
	private readonly string _name;
	private readonly Dictionary<string, int> _items = new Dictionary<string, int>();

	public SVInventory(string name)
	{
		_name = name;
	}

	public string GetName()
	{
		return _name;
	}

	/// <summary>The counts themselves, by item id.</summary>
	public Dictionary<string, int> Items
	{
		get { return _items; }
	}

	public Dictionary<string, int> GetInventoryList()
	{
		return _items;
	}

	public int GetCount(string itemId)
	{
		int count;
		return itemId != null && _items.TryGetValue(itemId, out count) ? count : 0;
	}

	/// <summary>
	/// Adds the amount, up to the item's maxInventoryCount unless allowMaxOverflow (or the item)
	/// allows more; says whether anything was added.
	/// </summary>
	public bool Add(string itemId, int amount, string source, bool updateHud = true, string tag = null, bool allowMaxOverflow = false)
	{
		if (amount <= 0)
		{
			return false;
		}
		int count = GetCount(itemId);
		int target = count + amount;
		ProtoInventoryItem item = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(itemId);
		if (item != null && item.maxInventoryCount > 0 && !allowMaxOverflow && !item.allowMaxOverflow)
		{
			target = Math.Max(count, Math.Min(target, item.maxInventoryCount));
		}
		return Set(itemId, target, updateHud);
	}

	/// <summary>Takes the amount away; refused (false, nothing taken) when there is not that much.</summary>
	public bool Remove(string itemId, int amount, string source, string itemDescription = null)
	{
		int count = GetCount(itemId);
		if (amount < 0 || count < amount)
		{
			return false;
		}
		Set(itemId, count - amount, true);
		return true;
	}

	/// <summary>Takes each amount away whether or not there is that much, leaving no count below 0.</summary>
	public void ForceDeductInventory(IEnumerable<KeyValuePair<string, int>> items, string source)
	{
		foreach (KeyValuePair<string, int> item in items)
		{
			Set(item.Key, Math.Max(0, GetCount(item.Key) - item.Value), true);
		}
	}

	internal bool Set(string itemId, int count, bool updateHud)
	{
		int old = GetCount(itemId);
		if (count == old)
		{
			return false;
		}
		if (count == 0)
		{
			_items.Remove(itemId);
		}
		else
		{
			_items[itemId] = count;
		}
		SVEngineNotifications.RaiseResourceChanged(_name, itemId, count, count - old, updateHud);
		SVGameManager.RequestSaveUserBlob();
		return true;
	}

	internal BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		foreach (KeyValuePair<string, int> item in _items)
		{
			data.Add(item.Key, item.Value);
		}
		return data;
	}

	/// <summary>Replaces the counts with the saved ones, without raising events.</summary>
	internal void RestoreFromBlobData(Dictionary<string, object> saved)
	{
		_items.Clear();
		foreach (KeyValuePair<string, object> item in saved)
		{
			_items[item.Key] = Convert.ToInt32(item.Value);
		}
	}
}
