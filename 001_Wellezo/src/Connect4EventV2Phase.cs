using System.Collections.Generic;

/// <summary>
/// A phase of the Connect4 event: its data, its quest, its progress and the rewards of its loot
/// table.
/// </summary>
public class Connect4EventV2Phase
{
	public Connect4EventV2Phase(ProtoConnect4EventV2Phase data)
	{
		this.data = data;
		state = PhaseStates.Unlocked;
	}

	public ProtoConnect4EventV2Phase data { get; private set; }

	public PhaseStates state { get; set; }

	public ProtoQuest quest
	{
		get { return SVQuestManager.Instance.GetQuest(data.phaseQuestId); }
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

	/// <summary>
	/// An unlocked phase goes in progress and its quest starts.
	/// </summary>
	public void StartPhaseIfUnlocked()
	{
		if (state != PhaseStates.Unlocked)
		{
			return;
		}
		state = PhaseStates.InProgress;
		if (quest != null && !SVQuestManager.isQuestStarted(quest.id))
		{
			SVQuestManager.Instance.StartQuest(quest, false);
		}
	}
}
