using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The back forty, where the goods the player's web farm sends arrive: it looks for them at start
/// and every nine seconds (telling the player when new ones wait), unloads a package into the
/// farm's storage when it fits, and otherwise offers to upgrade the barn or sell the waiting goods.
/// </summary>
public class BackFortyManager : MonoBehaviour
{
	public static BackFortyManager Instance;

	/// <summary>The name of the web farm that sent the last goods.</summary>
	public string webFarmName;

	private readonly List<BackFortyPackage> _waiting = new List<BackFortyPackage>();

	public List<BackFortyPackage> WaitingPackages
	{
		get { return _waiting; }
	}

	public void Awake()
	{
		Instance = this;
		SVEngineNotifications.GameDidLoad += CheckForGoods;
		SVGameNotifications.PeriodicUpdate9Sec += CheckForGoods;
	}

	private void OnDestroy()
	{
		SVEngineNotifications.GameDidLoad -= CheckForGoods;
		SVGameNotifications.PeriodicUpdate9Sec -= CheckForGoods;
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>Takes in the packages the web farm sent since the last look; new ones open the goods waiting dialog.</summary>
	public void CheckForGoods()
	{
		if (!NetStatus.IsOnline())
		{
			return;
		}
		bool arrived = false;
		foreach (GameServerStandIn.WebFarmPackage sent in SVGameManager.Instance.Server.WebFarm.Waiting(SVGameManager.PlayerIDString))
		{
			if (_waiting.All(p => p.id != sent.Id))
			{
				_waiting.Add(new BackFortyPackage { id = sent.Id, itemId = sent.ItemId, amount = sent.Amount });
				webFarmName = sent.FarmName;
				arrived = true;
			}
		}
		if (arrived)
		{
			StatManager.Instance.TrackCount("game_actions", "web_truck", "truck_received", null, null);
			SVUIManager.Instance.OpenDialogByName("UI-Prefabs/BackFortyGoodsWaiting");
		}
	}

	public void ShowDialog()
	{
		SVUIManager.Instance.OpenDialogByName("UI-Prefabs/BackForty");
	}

	/// <summary>Unloads the package into the storage; when it does not fit, offers the upgrade or the sale instead.</summary>
	public bool UnloadGoods(BackFortyPackage package)
	{
		if (!FarmStorageManager.Instance.CheckForOverflow(new Dictionary<string, int> { { package.itemId, package.amount } }).success)
		{
			SVUIManager.Instance.OpenDialogByName("UI-Prefabs/BackFortyInventoryFull");
			return false;
		}
		InventoryHelper.Currency.Add(package.itemId, package.amount, "back_forty");
		Claim(package);
		return true;
	}

	/// <summary>The coins the waiting goods sell for: each item's sell price times its amount.</summary>
	public int GetBarnFullSellPrice()
	{
		return _waiting.Sum(p => p.amount * (ItemManager.Instance.GetItem(p.itemId) == null ? 0 : ItemManager.Instance.GetItem(p.itemId).sellPrice));
	}

	/// <summary>Sells all the waiting goods for their price in coins.</summary>
	public void SellGoods(Vector3 position)
	{
		int price = GetBarnFullSellPrice();
		foreach (BackFortyPackage package in _waiting.ToList())
		{
			Claim(package);
		}
		InventoryHelper.Currency.Add("coins", price, "back_forty_sale");
		StatManager.Instance.TrackCount("game_actions", "web_truck", "truck_received", "inventory_full", "sell", price);
	}

	private void Claim(BackFortyPackage package)
	{
		_waiting.Remove(package);
		SVGameManager.Instance.Server.WebFarm.Claim(SVGameManager.PlayerIDString, package.id);
		SVGameManager.RequestSaveUserBlob();
	}
}
