/*
 * Describes how one order task is built: quantity weights or a max-weight choice, integer quantity
 * ranges for mill, craft and point-of-interest tasks, a craft time limit, and weights that favour
 * or disfavour locked, unpurchased or recent items by level distance. Further members tune
 * inventory use through low and high eat-percent ranges with their weights and modifiers, a
 * reverse threshold flag, and expressions for work time, time modifier, cap value, unmakeable
 * weight and the eligible time window. The builder lives inside ProtoOrderSchema.taskBuilders.
 */
using System;

using ProtoBuf;

[ProtoContract]
public class ProtoOrderTaskBuilder
{
	public ProtoOrderTaskBuilder ()
	{
	}

	[ProtoMember(1, IsRequired = false)]
	public string optionalId { get; set; }

	[ProtoMember(2, IsRequired = false)]
	public bool shouldCountAgainstTypeLimits { get; set; }
	
	/// <summary>
	/// Serialized but kept out of spreadsheet mapping, like chooseMaxWeight below; nothing here
	/// checks how many weights there are.
	/// </summary>
	[SkipSpreadsheetColumnMapping]
	[ProtoMember(11, IsRequired = false)]
	public int[] quantityWeights { get; set; }
	
	[SkipSpreadsheetColumnMapping]
	[ProtoMember(12, IsRequired = false)]
	public bool chooseMaxWeight { get; set; }
	
	/// <summary>
	/// The three quantity ranges are each validated as integer ranges and kept out of spreadsheet
	/// mapping while still serialized.
	/// </summary>
	[SkipSpreadsheetColumnMapping]
	[RangeValidator(RangeValidator.RangeType.intType)]
	[ProtoMember(21, IsRequired = false)]
	public Range<int> millTaskQuantityRange { get; set; }
	
	[SkipSpreadsheetColumnMapping]
	[RangeValidator(RangeValidator.RangeType.intType)]
	[ProtoMember(22, IsRequired = false)]
	public Range<int> craftTaskQuantityRange { get; set; }
	
	[SkipSpreadsheetColumnMapping]
	[RangeValidator(RangeValidator.RangeType.intType)]
	[ProtoMember(23, IsRequired = false)]
	public Range<int> poiTaskQuantityRange { get; set; }
	
	[ProtoMember(31, IsRequired = false)]
	public int maxCraftingTimeSeconds { get; set; }

	/// <summary>
	/// No tag, so it is runtime-only, never stored, and starts at 0 beside the stored
	/// maxCraftingTimeSeconds.
	/// </summary>
	public int maxCraftingTimeSecondsOverride { get; set; }

	[ProtoMember(41, IsRequired = false)]
	public int lockedItemWeight { get; set; }

	[ProtoMember(42, IsRequired = false)]
	public int unpurchasedItemWeight { get; set; }

	[ProtoMember(43, IsRequired = false)]
	public int recentItemWeight { get; set; }

	[ProtoMember(44, IsRequired = false)]
	public int recentNumLevelsBehind { get; set; }

	[ProtoMember(45, IsRequired = false)]
	public int lockedNumLevelsAhead { get; set; }

	[ProtoMember(51, IsRequired = false)]
	public ProtoExpression minInventoryCountExpression { get; set; }

	/// <summary>
	/// Both eat ranges are validated as float ranges, unlike the integer quantity ranges, and are
	/// excluded from spreadsheet mapping.
	/// </summary>
	[SkipSpreadsheetColumnMapping]
	[ProtoMember(52, IsRequired = false)]
	[RangeValidator(RangeValidator.RangeType.floatType)]
	public Range<float> lowEatPercentRange { get; set; }

	[SkipSpreadsheetColumnMapping]
	[ProtoMember(53, IsRequired = false)]
	[RangeValidator(RangeValidator.RangeType.floatType)]
	public Range<float> highEatPercentRange { get; set; }
	
	/// <summary>
	/// The high weight is tag 54 and the low weight tag 55, the reverse of the range order above;
	/// readers go by tag, so the order does not matter.
	/// </summary>
	[ProtoMember(54, IsRequired = false)]
	public int highEatRangeWeight { get; set; }

	[ProtoMember(55, IsRequired = false)]
	public int lowEatRangeWeight { get; set; }

	[ProtoMember(56, IsRequired = false)]
	public float minInventoryWeightModifier { get; set; }

	[ProtoMember(57, IsRequired = false)]
	public float perInventoryAmountWeightModifier { get; set; }

	[ProtoMember(58, IsRequired = false)]
	public bool isReverseThreshold { get; set; }

	[ProtoMember(61, IsRequired = false)]
	public ProtoExpression workTimeSecondsExpression { get; set; }

	[ProtoMember(62, IsRequired = false)]
	public ProtoExpression timeModifierExpression { get; set; }

	[ProtoMember(71, IsRequired = false)]
	public float quantityPreCapModifier { get; set; }

	[ProtoMember(72, IsRequired = false)]
	public ProtoExpression capValueExpression { get; set; }

	[ProtoMember(81, IsRequired = false)]
	public ProtoExpression unmakeableWeightModifier { get; set; }

	[ProtoMember(91, IsRequired = false)]
	public ProtoExpression minEligibleTimeExpression { get; set; }

	[ProtoMember(92, IsRequired = false)]
	public ProtoExpression maxEligibleTimeExpression { get; set; }

	/// <summary>
	/// Tag 101 jumps past the earlier blocks, so new fields must avoid it.
	/// </summary>
	[ProtoMember(101, IsRequired = false)]
	public bool EnsureCompletable {get; set;}
}
