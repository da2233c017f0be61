using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Rolls the game data's loot tables. A table gives each of its fixed drops (whose filter passes)
/// and each random drop with its drop rate; of the random drops that share an xor group at most
/// one drops. A table's rolls follow its seed, so the same seed gives the same loot. Handlers of
/// OnModifyResults may change every roll's results before they become rewards.
/// </summary>
public class LootTableManager : MonoBehaviour
{
	public delegate void ModifyResultsHandler(ref Dictionary<string, int> results);

	public static event ModifyResultsHandler OnModifyResults;

	private readonly Dictionary<string, System.Random> _random = new Dictionary<string, System.Random>();

	public static LootTableManager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>The table's rolls from now on follow the seed.</summary>
	public void SetSeedForTable(int seed, string lootTableId)
	{
		_random[lootTableId] = new System.Random(seed);
	}

	/// <summary>What the table surely gives: its fixed drops and the random drops certain to drop. Never null.</summary>
	public List<BaseReward> PeekRewards(string lootTableId, IEnumerable<string> heroes = null)
	{
		return ToRewards(Results(lootTableId, null));
	}

	/// <summary>One roll of the table, as rewards. Never null.</summary>
	public List<BaseReward> RollRewards(string lootTableId)
	{
		System.Random random;
		if (!_random.TryGetValue(lootTableId, out random))
		{
			_random[lootTableId] = random = new System.Random(lootTableId.GetHashCode());
		}
		return ToRewards(Results(lootTableId, random));
	}

	/// <summary>
	/// One roll of the table that the arguments name, by item, with the boosts that apply to it
	/// (the arguments' overriding boosts, else the active ones) applied in turn. What each boost
	/// added goes into boostDoobers when it is given. Never null.
	/// </summary>
	public Dictionary<string, int> RollDoobers(LootArgs lootArgs, Dictionary<Boost, Dictionary<string, int>> boostDoobers)
	{
		System.Random random;
		if (!_random.TryGetValue(lootArgs.LootTableName, out random))
		{
			_random[lootArgs.LootTableName] = random = new System.Random(lootArgs.LootTableName.GetHashCode());
		}
		return ApplyBoosts(lootArgs, Results(lootArgs.LootTableName, random), boostDoobers);
	}

	/// <summary>What the table surely gives, by item, with its boosts applied. Never null.</summary>
	public Dictionary<string, int> PeekDoobers(LootArgs lootArgs)
	{
		return ApplyBoosts(lootArgs, Results(lootArgs.LootTableName, null), null);
	}

	private static Dictionary<string, int> ApplyBoosts(LootArgs lootArgs, Dictionary<string, int> results, Dictionary<Boost, Dictionary<string, int>> boostDoobers)
	{
		List<Boost> boosts = lootArgs.BoostOverrides ?? (BoostManager.Instance == null ? new List<Boost>() : BoostManager.Instance.ActiveBoosts.ToList());
		foreach (Boost boost in boosts)
		{
			var before = new Dictionary<string, int>(results);
			boost.ApplyBoost(results, BoostModifierType.Doobers, lootArgs.LootTableName);
			var added = new Dictionary<string, int>();
			foreach (KeyValuePair<string, int> result in results)
			{
				int was;
				before.TryGetValue(result.Key, out was);
				if (result.Value != was)
				{
					added[result.Key] = result.Value - was;
				}
			}
			if (boostDoobers != null && added.Count > 0)
			{
				boostDoobers[boost] = added;
			}
		}
		return results;
	}

	private static Dictionary<string, int> Results(string lootTableId, System.Random random)
	{
		var results = new Dictionary<string, int>();
		ProtoLootTable table = SVProtoDatabase.GetDataByTypeAndId<ProtoLootTable>(lootTableId);
		if (table != null)
		{
			foreach (ProtoFixedLootInfo drop in table.fixedDrops ?? new ProtoFixedLootInfo[0])
			{
				AddDrop(results, drop);
			}
			var groupsRolled = new HashSet<string>();
			foreach (ProtoRandomLootInfo drop in table.randomDrops ?? new ProtoRandomLootInfo[0])
			{
				if (!string.IsNullOrEmpty(drop.xorGroup) && groupsRolled.Contains(drop.xorGroup))
				{
					continue;
				}
				float rate = drop.dropRateExpression.EvaluateOrDefault(drop.dropRate);
				bool drops = random == null ? rate >= 1f : random.NextDouble() < rate;
				if (drops && AddDrop(results, drop) && !string.IsNullOrEmpty(drop.xorGroup))
				{
					groupsRolled.Add(drop.xorGroup);
				}
			}
		}
		OnModifyResults?.Invoke(ref results);
		return results;
	}

	private static bool AddDrop(Dictionary<string, int> results, ProtoFixedLootInfo drop)
	{
		if (string.IsNullOrEmpty(drop.item) || !drop.filterExpression.EvaluateOrDefault(true))
		{
			return false;
		}
		int amount = drop.amountExpression.EvaluateOrDefault(drop.amount);
		if (amount <= 0)
		{
			return false;
		}
		int count;
		results.TryGetValue(drop.item, out count);
		results[drop.item] = count + amount;
		return true;
	}

	private static List<BaseReward> ToRewards(Dictionary<string, int> results)
	{
		return results.Select(r => (BaseReward)new ItemReward(r.Key, r.Value)).ToList();
	}
}
