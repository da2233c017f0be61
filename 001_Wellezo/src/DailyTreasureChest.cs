using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily treasure chest spot on the board: it spawns its chest (the treasureChestId chest's
/// prefab) once a day after the last one was opened, or at once when forced; a tap on the spot
/// opens the chest, which grants the chest's loot table as doobers and goes away.
/// </summary>
public class DailyTreasureChest : SVTouchBehavior
{
	private const long SecondsPerDay = SVTime.kSecondsInDay;

	public string treasureChestId;

	private GameObject _chest;

	private long _openedAt = -SecondsPerDay;

	public void SpawnTreasureChest(bool force)
	{
		ProtoTreasureChest data = SVProtoDatabase.GetDataByTypeAndId<ProtoTreasureChest>(treasureChestId);
		if (_chest != null || data == null || (!force && SVTime.CurrentUnix() < _openedAt + SecondsPerDay))
		{
			return;
		}
		_chest = Instantiate(Resources.Load<GameObject>(data.prefab), transform);
	}

	public override bool OnTouch(SVGestureEvent gesture)
	{
		if (!(gesture is SVTapEvent) || _chest == null)
		{
			return false;
		}
		ProtoTreasureChest data = SVProtoDatabase.GetDataByTypeAndId<ProtoTreasureChest>(treasureChestId);
		foreach (KeyValuePair<string, int> item in LootTableManager.Instance.RollDoobers(new LootArgs(data.lootTableId), null))
		{
			SVUIManager.Instance.CreateDooberForResource(item.Key, item.Value, transform.position, 0f);
		}
		Destroy(_chest);
		_chest = null;
		_openedAt = SVTime.CurrentUnix();
		return true;
	}
}
