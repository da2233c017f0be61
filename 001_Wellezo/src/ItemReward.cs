using System;
using System.Collections.Generic;
using UnityEngine;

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

	/// <summary>Grants the reward through a doober flying from the UI position; the index-th leaves later.</summary>
	public void GrantWithDoobers(Vector3 uiPosition, int index = 0)
	{
		GrantWithDoobers(uiPosition, 0f, index, false);
	}

	public void GrantWithDoobers(Vector3 uiPosition, float delay, int index, bool allowMaxOverflow)
	{
		if (Granted)
		{
			return;
		}
		Granted = true;
		UIHelper.DooberReward(ItemId, Quantity, uiPosition, index, true, false, allowMaxOverflow, true, WasBoosted, false, 0.5f);
	}

	/// <summary>Only shows the reward's doober, granting nothing.</summary>
	public void DooberWithoutGrant(Vector3 uiPosition, int index, bool destinationIsHud, float delay = 0f, float customSize = 1f)
	{
		if (SVUIManager.Instance == null)
		{
			return;
		}
		SVDoober doober = SVUIManager.Instance.CreateDooberForResource(ItemId, Quantity, uiPosition, delay + index * 0.5f, WasBoosted).GetComponent<SVDoober>();
		doober.disableGrant = true;
		doober.DestinationIsHud = destinationIsHud;
		doober.customSize = customSize;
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
