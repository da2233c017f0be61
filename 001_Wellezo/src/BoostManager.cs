using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps the player's active boosts: activates them from the game data, applies their modifiers to
/// the values the game asks about, and expires them by the server's clock. The active boosts are
/// kept in the player's save, by boost id.
/// </summary>
public class BoostManager : MonoBehaviour, IUserBlobCallbacks2
{
	public static BoostManager Instance { get; private set; }

	public static event Action<Boost> OnBoostActivated;

	public static event Action<Boost> OnBoostExpired;

	private readonly List<Boost> _activeBoosts = new List<Boost>();

	/// <summary>The active boosts, in the order they were activated.</summary>
	public List<Boost> ActiveBoosts
	{
		get { return _activeBoosts; }
	}

	public void Awake()
	{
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

	private void Update()
	{
		long now = NetStatus.GetServerAuthoritativeTime("boosts");
		foreach (Boost boost in _activeBoosts.Where(b => b.duration >= 0 && b.GetExpireTimestamp() <= now).ToList())
		{
			Expire(boost);
		}
	}

	private void Expire(Boost boost)
	{
		_activeBoosts.Remove(boost);
		boost.Deactivate();
		SVGameManager.RequestSaveUserBlob();
		OnBoostExpired?.Invoke(boost);
	}

	/// <summary>
	/// Activates the boost of the game data from startTime, for its duration or durationOverride
	/// (when not negative); an active boost of the same id is replaced. Null when there is no such
	/// boost.
	/// </summary>
	public static Boost ActivateBoost(string boostId, long startTime, int durationOverride = -1, int targetLevel = 0)
	{
		ProtoBoost protoBoost = GetProtoBoostByID(boostId);
		if (Instance == null || protoBoost == null)
		{
			return null;
		}
		Boost previous = GetActiveBoostById(boostId);
		if (previous != null)
		{
			Instance._activeBoosts.Remove(previous);
			previous.Deactivate();
		}
		Boost.Acquire(protoBoost);
		var boost = new Boost(protoBoost, startTime, false, durationOverride, targetLevel);
		Instance._activeBoosts.Add(boost);
		boost.Activate();
		SVGameManager.RequestSaveUserBlob();
		OnBoostActivated?.Invoke(boost);
		return boost;
	}

	public static Boost GetActiveBoostById(string boostId)
	{
		return Instance == null ? null : Instance._activeBoosts.FirstOrDefault(b => b.id == boostId);
	}

	public static List<Boost> GetActiveBoostsByGroupId(string groupId)
	{
		return Instance == null ? new List<Boost>() : Instance._activeBoosts.Where(b => b.Data.groupId == groupId).ToList();
	}

	public static ProtoBoost GetProtoBoostByID(string boostId)
	{
		return SVProtoDatabase.GetDataByTypeAndId<ProtoBoost>(boostId);
	}

	/// <summary>How many of the boost's consumable item the player holds.</summary>
	public static int GetConsumableCount(ProtoBoost protoBoost)
	{
		return string.IsNullOrEmpty(protoBoost.consumableItemId) ? 0 : InventoryHelper.Currency.GetCount(protoBoost.consumableItemId);
	}

	/// <summary>How many of its consumable item one activation uses.</summary>
	public static int GetConsumableAmount(ProtoBoost protoBoost)
	{
		return protoBoost.consumableAmount;
	}

	/// <summary>How many of its consumable item the player may hold; 0 for no limit.</summary>
	public static int GetConsumableMaxCount(ProtoBoost protoBoost)
	{
		ProtoInventoryItem item = string.IsNullOrEmpty(protoBoost.consumableItemId) ? null : SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(protoBoost.consumableItemId);
		return item == null ? 0 : item.maxInventoryCount;
	}

	public static bool HasEnoughConsumablesToActivate(ProtoBoost protoBoost)
	{
		return !string.IsNullOrEmpty(protoBoost.consumableItemId) && GetConsumableCount(protoBoost) >= GetConsumableAmount(protoBoost);
	}

	/// <summary>A boost with neither a price nor a consumable costs nothing to activate.</summary>
	public static bool CanUseForFree(ProtoBoost protoBoost)
	{
		return string.IsNullOrEmpty(protoBoost.consumableItemId) && protoBoost.GetPrice() <= 0;
	}

	/// <summary>The value with the modifiers of that type of every active boost applied.</summary>
	public static int ApplyBoost(int valueToBoost, BoostModifierType type, params object[] parameters)
	{
		if (Instance != null)
		{
			foreach (Boost boost in Instance._activeBoosts.ToList())
			{
				valueToBoost = boost.ApplyBoost(valueToBoost, type, parameters);
			}
		}
		return valueToBoost;
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		foreach (Boost boost in _activeBoosts)
		{
			data.Add(boost.id, boost.GetSaveData());
		}
		return data;
	}

	/// <summary>Restores the saved boosts that the game data still has and activates them again.</summary>
	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		foreach (Boost boost in _activeBoosts)
		{
			boost.Deactivate();
		}
		_activeBoosts.Clear();
		foreach (KeyValuePair<string, object> saved in membersAndValues)
		{
			ProtoBoost protoBoost = GetProtoBoostByID(saved.Key);
			if (protoBoost != null && saved.Value is Dictionary<string, object>)
			{
				var boost = new Boost(protoBoost, (Dictionary<string, object>)saved.Value);
				_activeBoosts.Add(boost);
				boost.Activate();
			}
		}
	}
}
