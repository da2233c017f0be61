using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The farm's storages, the barn and the silo: each holds the items that show in it, up to the
/// totalItems of its ProtoStorageLevel for the storage's level (level 1 to start, kept in the save).
/// The static flags say which storage the HUD and the UI are showing; a start shows none.
/// </summary>
public class FarmStorageManager : MonoBehaviour, IUserBlobCallbacks2
{
	public static bool hudBarn;
	public static bool hudSilo;
	public static bool uiActiveBarn;
	public static bool uiActiveSilo;

	private readonly Dictionary<FarmStorageType, int> _levels = new Dictionary<FarmStorageType, int>();

	public static FarmStorageManager Instance { get; private set; }

	public void Awake()
	{
		if (Instance == this)
		{
			return;
		}
		Instance = this;
		hudBarn = hudSilo = uiActiveBarn = uiActiveSilo = false;
		SVGameManager.Instance.RegisterComponentForUserBlob(this);
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public int GetLevel(FarmStorageType storage)
	{
		int level;
		return _levels.TryGetValue(storage, out level) ? level : 1;
	}

	/// <summary>How many items the storage holds at its level (0 when the data has no such level).</summary>
	public int GetCapacity(FarmStorageType storage)
	{
		ProtoStorageLevel level = SVProtoDatabase.GetDataByType<ProtoStorageLevel>(true).Values.FirstOrDefault(l => l.type == storage && l.level == GetLevel(storage));
		return level == null ? 0 : level.totalItems;
	}

	private static bool ShowsIn(ProtoInventoryItem item, FarmStorageType storage)
	{
		return item != null && (storage == FarmStorageType.Barn ? item.showInBarn : item.showInSilo);
	}

	/// <summary>How many items the storage holds now.</summary>
	public int GetUsed(FarmStorageType storage)
	{
		return InventoryHelper.Currency.Items.Where(i => ShowsIn(SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(i.Key), storage)).Sum(i => i.Value);
	}

	/// <summary>Whether the loot fits in the barn and the silo; the first one it overflows is named.</summary>
	public StorageCheckResult CheckForOverflow(Dictionary<string, int> loot)
	{
		foreach (FarmStorageType storage in new[] { FarmStorageType.Barn, FarmStorageType.Silo })
		{
			int added = loot.Where(i => ShowsIn(SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(i.Key), storage)).Sum(i => i.Value);
			int overflow = GetUsed(storage) + added - GetCapacity(storage);
			if (added > 0 && overflow > 0)
			{
				return new StorageCheckResult { success = false, storage = storage, overflow = overflow };
			}
		}
		return new StorageCheckResult { success = true };
	}

	/// <summary>
	/// Opens the upgrade dialog of the storage that the loot overflowed (unless it is open), and
	/// marks its upgrade pack for the HUD's promotion (hudBarn or hudSilo).
	/// </summary>
	public static void ShowUpgradeDialog(StorageCheckResult result)
	{
		if (result != null && !result.success)
		{
			if (result.storage == FarmStorageType.Barn)
			{
				hudBarn = uiActiveBarn = true;
			}
			else
			{
				hudSilo = uiActiveSilo = true;
			}
		}
		if (result != null && !result.success && SVUIManager.Instance != null
			&& !SVUIManager.Instance.GetOpenDialogs().Any(d => d.DialogId == "StorageUpgrade_" + result.storage))
		{
			SVUIManager.Instance.OpenDialogByName("UI-Prefabs/StorageUpgrade_" + result.storage);
		}
	}

	/// <summary>Pays the next level's upgrade costs and raises the storage a level; refused when the player can't pay.</summary>
	public bool Upgrade(FarmStorageType storage)
	{
		ProtoStorageLevel next = SVProtoDatabase.GetDataByType<ProtoStorageLevel>(true).Values.FirstOrDefault(l => l.type == storage && l.level == GetLevel(storage) + 1);
		if (next == null || !InventoryHelper.DeductRequirements(next.upgradeCosts ?? new KeyValuePair<string, int>[0], InventoryHelper.Currency, "storage_upgrade", 0))
		{
			return false;
		}
		_levels[storage] = next.level;
		SVGameNotifications.RaiseStorageUpgrade(storage);
		SVGameManager.RequestSaveUserBlob();
		return true;
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		foreach (KeyValuePair<FarmStorageType, int> level in _levels)
		{
			data.Add(level.Key.ToString(), level.Value);
		}
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		_levels.Clear();
		foreach (FarmStorageType storage in new[] { FarmStorageType.Barn, FarmStorageType.Silo })
		{
			int level = membersAndValues.GetOrDefault(storage.ToString(), 0);
			if (level > 0)
			{
				_levels[storage] = level;
			}
		}
	}
}
