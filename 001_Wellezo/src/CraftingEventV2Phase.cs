using System.Collections.Generic;

/// <summary>
/// A phase of the crafting event: its quest and the rewards, icon and name of its loot table.
/// </summary>
public class CraftingEventV2Phase
{
	public CraftingEventV2Phase(ProtoCraftingEventV2Phase data)
	{
		this.data = data;
	}

	public ProtoCraftingEventV2Phase data { get; private set; }

	public ProtoQuest quest
	{
		get { return SVQuestManager.Instance.GetQuest(data.phaseQuestId); }
	}

	private ProtoLootTable LootTable
	{
		get { return SVProtoDatabase.GetDataByTypeAndId<ProtoLootTable>(data.rewardsLootTableId); }
	}

	/// <summary>
	/// What the phase's loot table surely gives, by item.
	/// </summary>
	public Dictionary<string, int> rewards
	{
		get
		{
			Dictionary<string, int> rewards = new Dictionary<string, int>();
			foreach (BaseReward reward in LootTableManager.Instance.PeekRewards(data.rewardsLootTableId))
			{
				rewards[reward.ItemId] = reward.Quantity;
			}
			return rewards;
		}
	}

	public string rewardIcon
	{
		get { return LootTable.GetLootTableIcon(); }
	}

	public string rewardName
	{
		get { return LootTable.GetItemName(); }
	}

	/// <summary>
	/// Starts the phase's quest unless it has started.
	/// </summary>
	public void StartPhaseIfUnlocked()
	{
		if (quest != null && !SVQuestManager.isQuestStarted(quest.id))
		{
			SVQuestManager.Instance.StartQuest(quest, false);
		}
	}
}
