using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grants a loot table once per flag: its roll flies as doobers from the named object (param1 the
/// loot table, param2 the object's name, param3 the flag, param4 the quest the flag is logged for).
/// </summary>
[PreserveAttribute(AllMembers = true)]
public class GrantLootTableAction : SVProtoActionController
{
	public string lootTableId;
	public string gameObjectName;
	public string flag;
	public string activeQuestName;

	public GrantLootTableAction(SVProtoAction data) : base(data)
	{
		lootTableId = data.param1;
		gameObjectName = data.param2;
		flag = data.param3;
		activeQuestName = data.param4;
	}

	public override void Start()
	{
		SpawnDoobersFromLootArgs(flag);
		_isComplete = true;
	}

	/// <summary>Rolls the loot table into doobers unless the flag is set, then sets the flag.</summary>
	public virtual void SpawnDoobersFromLootArgs(string flag)
	{
		if (InventoryHelper.GetFlag(flag) != 0)
		{
			return;
		}
		GameObject target = string.IsNullOrEmpty(gameObjectName) ? null : GameActionUtils.FindObjectByName(gameObjectName);
		Vector3 position = target != null ? target.transform.position : Vector3.one;
		foreach (KeyValuePair<string, int> item in LootTableManager.Instance.RollDoobers(new LootArgs(lootTableId), null))
		{
			SVUIManager.Instance.CreateDooberForResource(item.Key, item.Value, position, 0f);
		}
		InventoryHelper.Flags.Add(flag, 1, activeQuestName, false, null, true);
	}
}
