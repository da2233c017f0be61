using System.Collections.Generic;

/// <summary>
/// One way to clear part of an obstacle: the tool item it costs and the loot tables it rolls (each
/// its number of times).
/// </summary>
public class ObstacleClearingPart
{
	private readonly ProtoObstacleClearingPart _data;

	public ObstacleClearingPart(ProtoObstacleClearingPart data)
	{
		_data = data;
	}

	/// <summary>The tool item the part costs.</summary>
	public string Item { get { return _data.costItem; } }

	public int Amount { get { return _data.costAmount; } }

	/// <summary>A roll of the part's loot: item ids and amounts.</summary>
	public Dictionary<string, int> GetLoot()
	{
		Dictionary<string, int> loot = new Dictionary<string, int>();
		foreach (KeyValuePair<string, int> table in _data.multiRollLoottables ?? new KeyValuePair<string, int>[0])
		{
			for (int roll = 0; roll < table.Value; roll++)
			{
				foreach (BaseReward reward in LootTableManager.Instance.RollRewards(table.Key))
				{
					int amount;
					loot.TryGetValue(reward.ItemId, out amount);
					loot[reward.ItemId] = amount + reward.Quantity;
				}
			}
		}
		return loot;
	}
}
