/*
 * Replaces the usual loot grant for a wreckage event, guarded by an inventory flag so it runs once
 * per flag. When the parent variant is 2, it rolls the loot table only to count progress points.
 * It then adds any stored points to the active phase reward and grants the rolled total to the
 * themed event at a marker position. With any other variant, only the flag is set.
 */
using UnityEngine;
using System.Collections.Generic;

[PreserveAttribute(AllMembers = true)]
public class GrantLootTableActionForWreckageEventRevamp : GrantLootTableAction
{
	public GrantLootTableActionForWreckageEventRevamp(SVProtoAction data) : base(data)
	{
	}
	
	public override void SpawnDoobersFromLootArgs(string flag)
	{
		// A flag value of 0 means this grant has not happened yet; any other value makes the call
		// do nothing.
		if (InventoryHelper.GetFlag(flag) == 0)
		{
			//we need to know the number of progress points that would be awarded, so we can save it in the reward
			if (ThemedContentManager.getParentVariant() == 2)
			{
				// Falls back to (1,1,1) when no marker name is given or the marker is not found.
				Vector3 spawnPosition = UnityEngine.Vector3.one;
                if (!string.IsNullOrEmpty(gameObjectName))
                {
                    GameObject target = GameActionUtils.FindObjectByName(gameObjectName);
                    if (target != null)
                    {
                        spawnPosition = target.transform.position;
                    }
                }
                //do a fake loot roll
                int totalProgressPoints = GetTotalProgressPointsForRevampedversion();
                addStoredProgressPointsToCurrentPhase();
                ThemedContentManager.Instance.GrantProgressPointsToEventAndDobberPoints( totalProgressPoints, spawnPosition);
			}
			// The flag is set whether or not points were granted, so later calls with the same
			// flag do nothing.
			InventoryHelper.Flags.Add(flag, 1, activeQuestName, false, null, true);
		}
	}

	private void addStoredProgressPointsToCurrentPhase()
	{
		string activeThemeId = ThemedContentManager.GetActiveThemeId();
		if (!string.IsNullOrEmpty(activeThemeId))
		{
			//get our history for this theme
			ThemedContentHistory history = ThemedContentManager.Instance.GetHistoryById(activeThemeId);
			// Nothing moves unless there is at least one phase entry and a positive stored
			// balance.
			if (history != null && history.PhaseHistory != null && history.PhaseHistory.Count > 0 && history.StoredProgressPoints > 0)
			{
				List<ThemedContentHistory.ThemedContentHistoryRewards> list = history.PhaseHistory;
				string activeQuestID = ThemedContentManager.Instance.GetActiveQuestId();
				
				int storedPoints = history.StoredProgressPoints;
				int index = ThemedContentManager.Instance.GetActiveThemedContentHistoryRewardIndexFromList(list, activeQuestID, activeThemeId);
				ThemedContentHistory.ThemedContentHistoryRewards rewards = list[index];
				rewards.ProgressPoints += storedPoints;
				
				//have to zero out progress points that we just added
				history.StoredProgressPoints = 0;
				rewards.GetBlobDataToSave();
				history.GetBlobDataToSave();
			}
		}
	}

	private int GetTotalProgressPointsForRevampedversion()
	{
		LootArgs lootArgs = new LootArgs(lootTableId);
		// The boost dictionary is passed in empty and is not read afterwards.
		Dictionary<Boost, Dictionary<string, int>> keyValuePairs = new Dictionary<Boost, Dictionary<string, int>>();
		Dictionary<string, int> doobersSpawned = LootTableManager.Instance.RollDoobers(lootArgs, keyValuePairs);
		// Adds up every rolled count whatever the item; for example, rolls of {a:3, b:2} give 5
		// points.
		int totalProgressPoints = 0;
		//get the number of progress points
		foreach (KeyValuePair<string, int> item in doobersSpawned)
		{
			int progressPointsGiven = item.Value;
			totalProgressPoints = totalProgressPoints + progressPointsGiven;
		}
		return totalProgressPoints;
	}
}
