using System;
using System.Collections.Generic;

/// <summary>
/// A reward of an amount of an inventory item, granted into the player's currencies and items.
/// It remembers whether it was granted, and can be taken back.
/// </summary>
public class ItemReward : BaseReward, IRemovableReward
{
	public const string GrantSource = "reward";

	public ItemReward(string itemId, int quantity) : this(itemId, quantity, 0)
	{
	}

	public ItemReward(string itemId, int quantity, int rarity) : base(itemId, quantity)
	{
		Rarity = rarity;
	}

	public int Rarity { get; private set; }

	public bool Granted { get; private set; }

	/// <summary>Whether the reward was raised by a boost.</summary>
	public bool WasBoosted { get; set; }

	/// <summary>Whether the item is a prize box, opened for its own rewards.</summary>
	public bool IsPrizeBox
	{
		get { return SVProtoDatabase.GetDataByID(ItemId) is ProtoPrizeBox; }
	}

	public ProtoData ProtoItemAsData
	{
		get { return SVProtoDatabase.GetDataByID(ItemId); }
	}

	/// <summary>Adds the items (over their maximum with allowMaxOverflow); a reward grants once.</summary>
	public bool Grant(bool allowMaxOverflow = false)
	{
		if (Granted)
		{
			return false;
		}
		Granted = InventoryHelper.Currency.Add(ItemId, Quantity, GrantSource, true, null, allowMaxOverflow);
		return Granted;
	}

	/// <summary>Grants without the HUD counting it up (updateHud false) and without flying doobers.</summary>
	public void GrantSilently(bool allowMaxOverflow, bool save, bool updateHud)
	{
		if (Granted)
		{
			return;
		}
		Granted = InventoryHelper.Currency.Add(ItemId, Quantity, GrantSource, updateHud, null, allowMaxOverflow);
		if (save)
		{
			SVGameManager.RequestSaveUserBlob();
		}
	}

	/// <summary>Takes a granted reward back; says whether it was taken.</summary>
	public bool Remove()
	{
		if (!Granted || !InventoryHelper.Currency.Remove(ItemId, Quantity, GrantSource))
		{
			return false;
		}
		Granted = false;
		return true;
	}

	public bool IsGranted()
	{
		return Granted;
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		data.Add("itemId", ItemId);
		data.Add("quantity", Quantity);
		data.Add("granted", Granted);
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		ItemId = membersAndValues.GetOrDefault("itemId", ItemId);
		Quantity = membersAndValues.GetOrDefault("quantity", Quantity);
		Granted = membersAndValues.GetOrDefault("granted", false);
	}
}
