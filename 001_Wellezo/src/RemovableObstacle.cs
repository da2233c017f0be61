using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// An obstacle on the board (its SVDataScript shows its ProtoObstacles). A touch opens its clearing
/// tool; using the tool pays the next clearing part's tool item and rolls the part's loot, which
/// flies out as doobers. Once every part is cleared, it waits its removal time, grants its final
/// loot and goes away. The board's save keeps the parts cleared.
/// </summary>
public class RemovableObstacle : ViewModelBase, IUserBlobCallbacksSimple
{
	public const string ClearSource = "obstacle_clear";

	protected GeodeState _currentState = GeodeState.Ready;
	private int _partsCleared;

	public ProtoObstacles ProtoData
	{
		get
		{
			SVDataScript script = GetComponent<SVDataScript>();
			return script == null ? null : script.Data as ProtoObstacles;
		}
	}

	public GeodeState getGeodeState { get { return _currentState; } }

	/// <summary>The part the tool clears next, or null when none is left.</summary>
	public ObstacleClearingPart NextPart
	{
		get
		{
			ProtoObstacleClearingPart[] parts = ProtoData.clearingParts ?? new ProtoObstacleClearingPart[0];
			return _partsCleared < parts.Length ? new ObstacleClearingPart(parts[_partsCleared]) : null;
		}
	}

	/// <summary>Opens the clearing tool over the obstacle (not while visiting, nor once cleared).</summary>
	public virtual void OnTouch()
	{
		if (!SVGameManager.VisitMode && _currentState == GeodeState.Ready && NextPart != null)
		{
			ObstacleDragController.Instance.EnterInteractionMode(gameObject, ProtoData);
		}
	}

	/// <summary>Uses the tool on the obstacle: pays the next part's tool item and clears that part.</summary>
	public bool UseTool()
	{
		ObstacleClearingPart part = NextPart;
		if (_currentState != GeodeState.Ready || part == null
			|| !InventoryHelper.DeductRequirements(new[] { new KeyValuePair<string, int>(part.Item, part.Amount) }, InventoryHelper.Currency, ClearSource, 0))
		{
			return false;
		}
		ClearingDoneSequence(part);
		return true;
	}

	public virtual void ClearingDoneSequence(ObstacleClearingPart part)
	{
		Dictionary<string, int> loot = part.GetLoot();
		checkUpdateState(loot, part);
		int index = 1;
		foreach (KeyValuePair<string, int> item in loot)
		{
			createDobberForItemAndTrackSpecialInventoryGain(item.Key, item.Value, index);
			index++;
		}
		StartCoroutine(GrantFinalLoot(part.Item));
		SVGameManager.RequestSaveUserBlob();
	}

	/// <summary>Counts the part cleared; after the last, the obstacle is cleared.</summary>
	protected void checkUpdateState(Dictionary<string, int> loot, ObstacleClearingPart part)
	{
		_partsCleared++;
		if (NextPart == null)
		{
			_currentState = GeodeState.Cleared;
			NotifyPropertyChanged("getGeodeState");
		}
		ObstacleStage.RaiseObstacleStageCompleteTap(_partsCleared - 1);
	}

	/// <summary>A doober of the item flies from the obstacle, the index-th of its loot, and grants it.</summary>
	protected void createDobberForItemAndTrackSpecialInventoryGain(string itemId, int amount, int index)
	{
		SVUIManager.Instance.CreateDooberForResource(itemId, amount, transform.position, (index - 1) * 0.25f);
		StatManager.Instance.TrackCount("game_actions", "obstacle_loot", ProtoData.id, itemId, amount);
	}

	/// <summary>Once cleared: after the removal time, the final loot (as doobers) and the obstacle goes.</summary>
	protected IEnumerator GrantFinalLoot(string toolItem)
	{
		if (_currentState != GeodeState.Cleared)
		{
			yield break;
		}
		yield return new WaitForSeconds(ProtoData.removeDurationSeconds);
		if (!string.IsNullOrEmpty(ProtoData.finalLootTableId))
		{
			int index = 1;
			foreach (BaseReward reward in LootTableManager.Instance.RollRewards(ProtoData.finalLootTableId))
			{
				createDobberForItemAndTrackSpecialInventoryGain(reward.ItemId, reward.Quantity, index++);
			}
		}
		StatManager.Instance.TrackCount("game_actions", "obstacle_cleared", ProtoData.id, toolItem);
		destroyObject();
	}

	public virtual void destroyObject()
	{
		Destroy(gameObject);
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		data.Add("partsCleared", _partsCleared);
		return data;
	}

	/// <summary>The saved parts stay cleared; an obstacle cleared of them all goes on to its removal.</summary>
	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		_partsCleared = membersAndValues.GetOrDefault("partsCleared", 0);
		ProtoObstacleClearingPart[] parts = ProtoData.clearingParts ?? new ProtoObstacleClearingPart[0];
		if (_partsCleared > 0 && NextPart == null)
		{
			_currentState = GeodeState.Cleared;
			StartCoroutine(GrantFinalLoot(parts[parts.Length - 1].costItem));
		}
	}
}
