/*
 * Holds one merchant record: a serializable contract that extends ProtoMarketItem with offer
 * limits, timing values in seconds, gold and XP multipliers, item sources, an open expression,
 * construction settings and per-level entries. Every member is an optional tagged field, so a
 * field missing from stored data keeps its default. Readers match stored values by tag number, not
 * by declaration order, which is why tags 21, 22 and 31 can sit after 52, and why a tag must never
 * be renumbered once data exists.
 */
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(206, typeof(ProtoMarketItem))]
public class ProtoMerchant : ProtoMarketItem, IProtoItem, IProtoPrefab, IProtoMultiStageBuilding, IProtoOpenClosed
{
	/// <summary>
	/// Starting levels as an empty array means a new record with no level entries reports zero
	/// elements instead of null.
	/// </summary>
	public ProtoMerchant ()
	{
		this.levels = new ProtoMerchantLevel[0];
	}
	
	[ProtoMember(17, IsRequired = false)]
	[ResourcePathValidator(DataValidatorProblemSeverity.Error)]
	public string prefab { get; set; }

	[ProtoMember(19, IsRequired = false)]
	[IconReferenceValidator]
	public string icon { get; set; }
	
	[ProtoMember(34, IsRequired = false)]
	public int maxOffers { get; set; }

	[ProtoMember(35, IsRequired = false)]
	public int minOffers { get; set; }

	[ProtoMember(36, IsRequired = false)]
	public int offerWaitSeconds { get; set; }

	[ProtoMember(38, IsRequired = false)]
	public int activeSeconds { get; set; }

	[ProtoMember(39, IsRequired = false)]
	public int waitSeconds { get; set; }

	[ProtoMember(40, IsRequired = false)]
	public int canDismissLevel { get; set; }

	[ProtoMember(46, IsRequired = false)]
	public ProtoMerchantSource[] sources { get; set; }

	[ProtoMember(49, IsRequired = false)]
	public float goldBonusMultiplier { get; set; }

	[ProtoMember(50, IsRequired = false)]
	public float xpBonusMultiplier { get; set; }

	[ProtoMember(51, IsRequired = false)]
	public bool checkCraftingAbility { get; set; }

	[ProtoMember(52, IsRequired = false)]
	public ProtoExpression openExpression { get; set; }
	
	[ProtoMember(21, IsRequired = false)]
	public int constructionTimeSeconds { get; set; }

	[ProtoMember(22, IsRequired = false)]
	public int constructionAccelerationCashCost { get; set; }

	[ProtoMember(31, IsRequired = false)]
	[ProtoIdReferenceValidator(typeof(ProtoLootTable))]
	public string constructionLoot { get; set; }

	[ProtoMember(53, IsRequired = false)]
	public ProtoMerchantLevel[] levels { get; set; }
}
