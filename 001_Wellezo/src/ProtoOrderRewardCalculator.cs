/*
 * Holds the reward settings for an order schema: a calculator type, an XP ratio range, static and
 * dynamic multipliers with weights, a special chance, an optional extra loot table with its
 * chance, and lava rock chance and amount expressions.
 */
using System;

using ProtoBuf;

[ProtoContract]
public class ProtoOrderRewardCalculator
{
	public ProtoOrderRewardCalculator ()
	{
		// extraMultiplier has no tag, so it is never stored; this constructor is the only place
		// shown that gives it a value, 1.
		this.extraMultiplier = 1f;
	}

	[ProtoMember(1, IsRequired = false)]
	public RewardCalculatorType type { get; set; }
	
	[SkipSpreadsheetColumnMapping]
	[ProtoMember(11, IsRequired = false)]
	public Range<float> xpRatioRange { get; set; }

	public float extraMultiplier { get; set; }
	
	[ProtoMember(12, IsRequired = false)]
	public float staticMultiplier { get; set; }
	
	/// <summary>
	/// This array and the weights below are serialized but kept out of spreadsheet column mapping;
	/// nothing here checks that their lengths agree.
	/// </summary>
	[SkipSpreadsheetColumnMapping]
	[ProtoMember(13, IsRequired = false)]
	public float[] dynamicMultipliers { get; set; }
	
	[SkipSpreadsheetColumnMapping]
	[ProtoMember(14, IsRequired = false)]
	public int[] dynamicMultiplierWeights { get; set; }

	[ProtoMember(21, IsRequired = false)]
	public float specialChance { get; set; }

	[ProtoMember(31, IsRequired = false)]
	public string additionalLootTable { get; set; }
	
	[ProtoMember(32, IsRequired = false)]
	public float lootTableChance { get; set; }

	[ProtoMember(33, IsRequired = false)]
	public ProtoExpression LavaRockLootChance { get; set; }

	[ProtoMember(34, IsRequired = false)]
	public ProtoExpression LavaRockAmountExpression { get; set; }
}
