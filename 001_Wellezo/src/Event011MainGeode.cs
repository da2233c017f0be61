/*
 * Lets a geode obstacle be cleared only once the active theme's event intro cutscene quest is
 * done, or during the first-time tutorial before that. Clearing first checks the loot against farm
 * storage. It then spawns a doober per loot item, sums the loot's progress points, tracks the
 * collection and grants the points. Finally it starts the final loot grant and requests a save.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Event011MainGeode : RemovableObstacle
{
	public override void OnTouch()
	{
		string activeThemeId = ThemedContentManager.GetActiveThemeId();
		if (!string.IsNullOrEmpty(activeThemeId))
		{
			ProtoThemedContent dataByTypeAndId = SVProtoDatabase.GetDataByTypeAndId<ProtoThemedContent>(activeThemeId);
			// The touch is ignored when no theme is active or its data or eventId is missing;
			// before the intro cutscene is completed, only an active tutorial lets it through.
			if (dataByTypeAndId != null && !string.IsNullOrEmpty(dataByTypeAndId.eventId) && !SVQuestManager.isQuestCompleted(dataByTypeAndId.eventId + "_IntroCutscene"))
			{
				if (FTUEManager.IsFTUEActive())
				{
					base.OnTouch();
				}
			}
			else if (dataByTypeAndId != null && !string.IsNullOrEmpty(dataByTypeAndId.eventId) && SVQuestManager.isQuestCompleted(dataByTypeAndId.eventId + "_IntroCutscene"))
			{
				base.OnTouch();
			}
		}
	}

	public override void ClearingDoneSequence(ObstacleClearingPart part)
	{
		Dictionary<string, int> loot = part.GetLoot();
		int progressPoints = 0;
		StorageCheckResult storageCheckResult = FarmStorageManager.Instance.CheckForOverflow(loot);
		// An overflow during the tutorial does not block clearing; otherwise the upgrade dialog
		// shows and nothing is granted, tracked or saved.
		if (!storageCheckResult.success && !FTUEManager.IsFTUEActive())
		{
			FarmStorageManager.ShowUpgradeDialog(storageCheckResult);
			return;
		}
		checkUpdateState(loot, part);
		// Starts at 1 and goes up by one per loot entry, so each doober gets its own index.
		int dooberIndex = 1;
		StringBuilder stringBuilder = new StringBuilder();
		foreach (KeyValuePair<string, int> item in loot)
		{
			createDobberForItemAndTrackSpecialInventoryGain(item.Key, item.Value, dooberIndex);
			// Each pass adds to progressPoints, so every loot entry's points are granted, e.g.
			// loot {a:2, b:3} with 5 points each grants 25.
			progressPoints += getProgressPointForItem(item.Key) * item.Value;
			// Builds the stat detail as "id:count," pairs, e.g. {a:2, b:3} gives "a:2,b:3," with a
			// trailing comma.
			stringBuilder.Append(item.Key).Append(":").Append(item.Value)
				.Append(",");
			dooberIndex++;
		}
		// Collection is tracked only for geodes not generated on expansion.
		if (!ProtoData.generateOnExpansion)
		{
			StatManager.Instance.TrackCount("game_actions", "geode_obstructions", "collect_geode", ProtoData.id, stringBuilder.ToString());
		}
		ThemedContentManager.Instance.GrantProgressPointsToEventAndDobberPoints(progressPoints, base.transform.position);
		StartCoroutine(GrantFinalLoot(part.Item));
		SVGameManager.RequestSaveUserBlob();
	}

	private int getProgressPointForItem(string itemId)
	{
		ProtoInventoryItem item = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(itemId);
		// Items missing from the database add no points.
		return (item != null) ? item.itemProgressPoints : 0;
	}
}
