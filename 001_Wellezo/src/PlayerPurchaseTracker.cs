using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's history as a payer, kept in the save: the paid transactions and the time of the
/// last one. A transaction that comes back after it was counted marks the player as a cheater.
/// </summary>
public class PlayerPurchaseTracker : MonoBehaviour, IUserBlobCallbacks2
{
	public static PlayerPurchaseTracker Instance;

	private List<string> _transactionIds = new List<string>();
	private long _lastTransactionTimestamp;
	private bool _markedAsCheater;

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

	public int getTotalTransactions()
	{
		return _transactionIds.Count;
	}

	/// <summary>Unix seconds of the last paid transaction; 0 for a player who never paid.</summary>
	public long getLastTransactionTimestamp()
	{
		return _lastTransactionTimestamp;
	}

	public static bool IsMarkedAsCheater()
	{
		return Instance != null && Instance._markedAsCheater;
	}

	/// <summary>
	/// Counts a paid transaction; false (and the player marked as a cheater) when it was counted
	/// before.
	/// </summary>
	public bool RecordTransaction(string transactionId)
	{
		if (_transactionIds.Contains(transactionId))
		{
			_markedAsCheater = true;
			SVGameManager.RequestSaveUserBlob();
			return false;
		}
		_transactionIds.Add(transactionId);
		_lastTransactionTimestamp = SVTime.CurrentUnix();
		SVGameManager.RequestSaveUserBlob();
		return true;
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var ids = new BlobSaveList();
		foreach (string id in _transactionIds)
		{
			ids.Add(id);
		}
		var data = new BlobSaveDictionary();
		data.Add("ids", ids);
		data.Add("last", _lastTransactionTimestamp);
		data.Add("cheater", _markedAsCheater);
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		var ids = membersAndValues.GetOrDefault<List<object>>("ids", null);
		_transactionIds = ids == null ? new List<string>() : ids.Select(id => id.ToString()).ToList();
		_lastTransactionTimestamp = membersAndValues.GetOrDefault("last", 0L);
		_markedAsCheater = membersAndValues.GetOrDefault("cheater", false);
	}
}
