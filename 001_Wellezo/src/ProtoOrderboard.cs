/*
 * Holds one order board: default item sources, weighted schema sources, possible recipients and
 * scripted order sequences, together with expressions for task and repeat limits, unlocking,
 * reactivation, slot count and skipping. It also carries reward settings such as a multiplier,
 * bonus XP ratio, crates per order, bulk loot and lava rock options, plus creation-time bucket
 * strings and timed-order flags and expressions. The class carries a board validator attribute.
 * Schema choice can go by index, with a backup schema id.
 */
using ProtoBuf;

[ProtoContract]
[ProtoOrderboardValidator]
[ProtoDerivedFromData(253, typeof(ProtoData))]
public class ProtoOrderboard : ProtoData
{
	public ProtoOrderboard ()
	{
		// All six array members start empty so a board with no entries in a list gives zero
		// elements instead of null.
		this.defaultItemSources = new ProtoOrderItemSource[0];
		this.orderSchemaSources = new ProtoOrderSchemaSource[0];
		this.possibleRecipients = new ProtoOrderRecipient[0];
		this.scriptedOrderSequences = new ProtoScriptedOrder[0];

		// These two lines drop the this prefix used above, but they set the same instance
		// properties.
		creationMinutesBucketSettings = new string[0];
		schemaIdBucketMappings = new string[0];
	}

	[ProtoMember(2, IsRequired = false)]
	public ProtoOrderItemSource[] defaultItemSources { get; set; }

	[ProtoMember(3, IsRequired = false)]
	public ProtoOrderSchemaSource[] orderSchemaSources { get; set; }

	[ProtoMember(4, IsRequired = false)]
	public float rewardMultiplier { get; set; }
	
	[ProtoMember(5, IsRequired = false)]
	public ProtoExpression globalMaxNumTasksExpression { get; set; }
	
	[ProtoMember(6, IsRequired = false)]
	public ProtoExpression allowWorkshopRepeatsExpression { get; set; }
	
	[ProtoMember(7, IsRequired = false)]
	public ProtoExpression globalMaxNumRepeatsExpression { get; set; }
	
	[ProtoMember(8, IsRequired = false)]
	public ProtoExpression reactivationTriggerExpression { get; set; }
	
	[ProtoMember(9, IsRequired = false)]
	public ProtoExpression isUnlockedExpression { get; set; }
	
	[ProtoMember(10, IsRequired = false)]
	public int orderLogMaxSeconds { get; set; }

	[ProtoMember(11, IsRequired = false)]
	public string tuningsPrefix { get; set; }

	[ProtoMember(12, IsRequired = false)]
	public string orderSequenceId { get; set; }

	[ProtoMember(13, IsRequired = false)]
	public ProtoScriptedOrder[] scriptedOrderSequences { get; set; }

	[ProtoMember(14, IsRequired = false)]
	public string scriptedRewardSchemaId { get; set; }

	[ProtoMember(15, IsRequired = false)]
	public bool chooseSchemaByIndex { get; set; }

	[ProtoMember(21, IsRequired = false)]
	public ProtoOrderRecipient[] possibleRecipients { get; set; }

	[ProtoMember(22, IsRequired = false)]
	public string backupSchemaId { get; set; }

	/// <summary>
	/// Unlike the integer second counts elsewhere, this wait is a float, so it can hold fractional
	/// seconds.
	/// </summary>
	[ProtoMember(23, IsRequired = false)]
	public float deliveryWaitSeconds { get; set; }

	[ProtoMember(24, IsRequired = false)]
	public ProtoExpression numOrderSlotsExpression { get; set; }

	[ProtoMember(25, IsRequired = false)]
	public ProtoExpression allowSkippingExpression { get; set; }

	[ProtoMember(26, IsRequired = false)]
	public ProtoExpression skipRefreshSecondsExpression { get; set; }

	[ProtoMember(31, IsRequired = false)]
	public bool sellOrdersWholesale { get; set; }
	
	[ProtoMember(32, IsRequired = false)]
	public float successBonusXPRatio { get; set; }
	
	[ProtoMember(33, IsRequired = false)]
	public int cratesPerOrder { get; set; }
	
	/// <summary>
	/// Both bucket arrays hold plain strings, are excluded from spreadsheet mapping, and are still
	/// serialized.
	/// </summary>
	[SkipSpreadsheetColumnMapping]
	[ProtoMember(35, IsRequired = false)]
	public string[] creationMinutesBucketSettings { get; set; }
	
	[SkipSpreadsheetColumnMapping]
	[ProtoMember(36, IsRequired = false)]
	public string[] schemaIdBucketMappings { get; set; }
	
	/// <summary>
	/// The remaining members run to tag 58; the skips in numbering (15 to 21, 26 to 31, 37 to 51)
	/// mean new fields must choose unused tags.
	/// </summary>
	[ProtoMember(37, IsRequired = false)]
	public ProtoExpression shouldUseLastBucketExpression { get; set; }
	
	[ProtoMember(51, IsRequired = false)]
	public bool isTimed { get; set; }
	
	[ProtoMember(52, IsRequired = false)]
	public string bulkRewardLootTableId { get; set; }
	
	[ProtoMember(53, IsRequired = false)]
	public bool shouldResetActiveTimeOnFirstSeen { get; set; }
	
	[ProtoMember(54, IsRequired = false)]
	public bool isCTMOrder { get; set; }

	/// <summary>
	/// GrantLavaRocksBulk and LavaRocksBulkAmount are a flag and an expression with no check here
	/// that one is set when the other is.
	/// </summary>
	[ProtoMember(55, IsRequired = false)]
	public bool GrantLavaRocksBulk { get; set; }

	[ProtoMember(56, IsRequired = false)]
	public ProtoExpression LavaRocksBulkAmount { get; set; }
	
	[ProtoMember(57, IsRequired = false)]
	public ProtoExpression isTimedOrderCreationPossible { get; set; }

	[ProtoMember(58, IsRequired = false)]
	public ProtoExpression thresholdCountForTimedOrder { get; set; }
}
