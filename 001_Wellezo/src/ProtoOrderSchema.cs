/*
 * Holds one order schema, the recipe an order board uses: the task builders, extra item sources, a
 * reward calculator, and flags and limits for task generation. Task count comes from a range with
 * matching weights, per-type caps, a craft time limit, and an expression with a modifier for
 * target value. The class carries a schema validator attribute, and two properties have no tag and
 * exist only at runtime. Tags jump from 13 to 111, so new fields must pick unused numbers rather
 * than filling gaps by position.
 */
using System;

using ProtoBuf;

[ProtoContract]
[ProtoOrderSchemaValidator]
[ProtoDerivedFromData(254, typeof(ProtoData))]
public class ProtoOrderSchema : ProtoData
{
	public ProtoOrderSchema ()
	{
		// Both arrays start empty so a schema without builders or extra sources yields zero
		// elements rather than null when iterated.
		this.taskBuilders = new ProtoOrderTaskBuilder[0];
		this.extraItemSources = new ProtoOrderItemSource[0];
	}

	[ProtoMember(2, IsRequired = false)]
	public ProtoOrderTaskBuilder[] taskBuilders { get; set; }

	[ProtoMember(3, IsRequired = false)]
	public ProtoOrderItemSource[] extraItemSources { get; set; }

	[ProtoMember(4, IsRequired = false)]
	public bool useItemsAsOverride { get; set; }

	[ProtoMember(5, IsRequired = false)]
	public bool shouldFailOnNullTask { get; set; }

	[ProtoMember(6, IsRequired = false)]
	public bool allowNestedCrafts { get; set; }

	[ProtoMember(7, IsRequired = false)]
	public bool allowLevelLockedItems { get; set; }

	[ProtoMember(8, IsRequired = false)]
	public bool shouldShareFirstQuantityChosen { get; set; }

	[ProtoMember(9, IsRequired = false)]
	public ProtoOrderRewardCalculator rewardCalculator { get; set; }

	[ProtoMember(10, IsRequired = false)]
	public bool rerollSchemasOnFail { get; set; }

	[ProtoMember(11, IsRequired = false)]
	public bool skipRandomizeTasks { get; set; }

	[ProtoMember(12, IsRequired = false)]
	public string completeTimestampId { get; set; }

	[ProtoMember(13, IsRequired = false)]
	public string skipTimestampId { get; set; }

	/// <summary>
	/// Untagged, so it is neither saved nor loaded and starts false on each instance.
	/// </summary>
	public bool allowCraftsFromSameSource { get; set; }

	/// <summary>
	/// Serialized but excluded from spreadsheet mapping; the range validator checks it as an
	/// integer range.
	/// </summary>
	[SkipSpreadsheetColumnMapping]
	[RangeValidator(RangeValidator.RangeType.intType)]
	[ProtoMember(111, IsRequired = false)]
	public Range<int> numTasksRange { get; set; }

	/// <summary>
	/// Serialized alongside numTasksRange and also outside spreadsheet mapping; nothing here ties
	/// its length to that range.
	/// </summary>
	[SkipSpreadsheetColumnMapping]
	[ProtoMember(112, IsRequired = false)]
	public int[] numTasksWeights { get; set; }

	/// <summary>
	/// Untagged like allowCraftsFromSameSource, so it is runtime-only and starts at 0.
	/// </summary>
	public int maxTaskOverride { get; set; }

	[ProtoMember(113, IsRequired = false)]
	public int maxNumMillTasks { get; set; }

	[ProtoMember(114, IsRequired = false)]
	public int maxNumCraftTasks { get; set; }

	[ProtoMember(115, IsRequired = false)]
	public int maxNumPoiTasks { get; set; }

	[ProtoMember(116, IsRequired = false)]
	public int maxNumCropTasks { get; set; }

	[ProtoMember(117, IsRequired = false)]
	public int maxNumTreeTasks { get; set; }

	[ProtoMember(118, IsRequired = false)]
	public int maxNumAnimalTasks { get; set; }

	[ProtoMember(121, IsRequired = false)]
	public int maxCraftTimeSeconds { get; set; }
	
	[ProtoMember(131, IsRequired = false)]
	public ProtoExpression targetValueExpression { get; set; }
	
	[ProtoMember(132, IsRequired = false)]
	public float targetRangeModifier { get; set; }
	
	[ProtoMember(133, IsRequired = false)]
	public int rushedTimeSeconds { get; set; }
}
