using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A quest's rewards: its reward lines whose filter passes, a line with a loot table standing for
/// what that table surely gives.
/// </summary>
public static class QuestRewardManager
{
	/// <summary>The rewards the quest would grant now, without granting them.</summary>
	public static List<ProtoQuestReward> PeekQuestRewards(ProtoQuest quest)
	{
		var rewards = new List<ProtoQuestReward>();
		foreach (ProtoQuestReward reward in quest.rewards ?? new ProtoQuestReward[0])
		{
			if (!reward.filterExpression.EvaluateOrDefault(true, new ProtoExpressionAutoEvalContext(quest)))
			{
				continue;
			}
			if (!string.IsNullOrEmpty(reward.lootTable) && LootTableManager.Instance != null)
			{
				rewards.AddRange(LootTableManager.Instance.PeekRewards(reward.lootTable).Select(r => new ProtoQuestReward(r.ItemId, r.Quantity)));
			}
			if (!string.IsNullOrEmpty(reward.item) && reward.amount > 0)
			{
				rewards.Add(reward);
			}
		}
		return rewards;
	}
}
