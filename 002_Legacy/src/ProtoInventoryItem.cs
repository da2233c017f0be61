/*
 * Holds one inventory item's data, which protobuf-net fills from the tagged properties. A few
 * members are computed from those values rather than read. Icon picks between icon and altIcon
 * through an expression, showInStorage merges the barn and silo flags, and timeMinutes turns the
 * creation time into minutes. itemIndex has no tag, so it must be set in code after loading.
 */
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// The ProtoMember numbers, not declaration order, identify each value in the data. Tags here are
/// out of order and have gaps, and reusing a retired number would let old data land in the wrong
/// member.
/// </summary>
[ProtoContract]
[ProtoInventoryItemValidator]
public class ProtoInventoryItem : ProtoData, IProtoItem
{
	/// <summary>
	/// The primary icon's reference check reports at Error severity. altIcon below uses the
	/// validator's default severity.
	/// </summary>
	[ProtoMember(15, IsRequired = false)]
	[IconReferenceValidator(DataValidatorProblemSeverity.Error)]
	public string icon { get; set; }

	[ProtoMember(70, IsRequired = false)]
	[IconReferenceValidator]
	public string altIcon { get; set; }

	/// <summary>
	/// Together with altIcon, this decides what the Icon getter returns.
	/// </summary>
	[ProtoMember(71, IsRequired = false)]
	public ProtoExpression altVisualExpression { get; set; }

	[ProtoMember(86, IsRequired = false)]
	[ResourcePathValidator]
	public string iconPrefab { get; set; }

	/// <summary>
	/// Returns altIcon only when three conditions all hold: the expression exists, altIcon is
	/// non-empty, and the expression evaluates to true. In every other case it returns icon, which
	/// may itself be null.
	/// </summary>
	public string Icon
	{
		get
		{
			// The null check comes first, so the expression is only evaluated when it exists. The
			// false passed in is the result asked for when evaluation yields no value, which makes
			// the plain icon the fallback.
			if (altVisualExpression != null && !string.IsNullOrEmpty(altIcon) && altVisualExpression.EvaluateOrDefault(false))
			{
				return altIcon;
			}
			return icon;
		}
	}

	[ProtoMember(9, IsRequired = false)]
	public int levelUnlock { get; set; }

	[ProtoMember(31, IsRequired = false)]
	public bool canBeVisibleBeforeAlmostUnlocked { get; set; }

	[ProtoMember(30, IsRequired = false)]
	public ProtoExpression visibleExpression { get; set; }

	[ProtoMember(16, IsRequired = false)]
	public bool showInBarn { get; set; }

	[ProtoMember(17, IsRequired = false)]
	public bool showInSilo { get; set; }

	/// <summary>
	/// True if either flag is set, for example barn=false and silo=true gives true. It has no
	/// setter or tag, so it always follows the two stored flags.
	/// </summary>
	public bool showInStorage
	{
		get
		{
			return showInBarn || showInSilo;
		}
	}

	[ProtoMember(28, IsRequired = false)]
	public int storageLimit { get; set; }

	[ProtoMember(49, IsRequired = false)]
	public int maxInventoryCount { get; set; }

	[ProtoMember(60, IsRequired = false)]
	public bool allowMaxOverflow { get; set; }

	/// <summary>
	/// Each pair is a string key with an integer amount. A null array and an empty array are both
	/// possible, because the member is optional.
	/// </summary>
	[ProtoMember(3, IsRequired = false)]
	public KeyValuePair<string, int>[] purchaseCosts { get; set; }

	[ProtoMember(19, IsRequired = false)]
	public string source1 { get; set; }

	[ProtoMember(20, IsRequired = false)]
	public string source2 { get; set; }

	[ProtoMember(21, IsRequired = false)]
	public string source3 { get; set; }

	[ProtoMember(67, IsRequired = false)]
	public string millSource { get; set; }

	[ProtoMember(58, IsRequired = false)]
	public string expansion1 { get; set; }

	[ProtoMember(59, IsRequired = false)]
	public string expansion2 { get; set; }

	[ProtoMember(22, IsRequired = false)]
	public int creationTimeSeconds { get; set; }

	[ProtoMember(23, IsRequired = false)]
	public int creationAccelerationCashCost { get; set; }

	[ProtoMember(27, IsRequired = false)]
	public int creationTimeFromScratchSeconds { get; set; }

	[ProtoMember(24, IsRequired = false)]
	public int sellPrice { get; set; }

	[ProtoMember(25, IsRequired = false)]
	public int hardCashPrice { get; set; }

	[ProtoMember(26, IsRequired = false)]
	public string craftingLoot { get; set; }

	[ProtoMember(32, IsRequired = false)]
	public int minSeafaringAmount { get; set; }

	[ProtoMember(33, IsRequired = false)]
	public int maxSeafaringAmount { get; set; }

	[ProtoMember(56, IsRequired = false)]
	public int minSeafaringPrice { get; set; }

	[ProtoMember(57, IsRequired = false)]
	public int maxSeafaringPrice { get; set; }

	[ProtoMember(35, IsRequired = false)]
	public bool seafaringBlackList { get; set; }

	[ProtoMember(38, IsRequired = false)]
	public string dooberCollectSound { get; set; }

	[ProtoMember(43, IsRequired = false)]
	public int hideInMerchantLevel { get; set; }

	[ProtoMember(47, IsRequired = false)]
	public int hideInDragonMerchantLevel { get; set; }

	[ProtoMember(44, IsRequired = false)]
	public int difficulty { get; set; }

	[ProtoMember(45, IsRequired = false)]
	public int offerPrice { get; set; }

	[ProtoMember(46, IsRequired = false)]
	public int offerXp { get; set; }

	[ProtoMember(50, IsRequired = false)]
	public bool canSendToBackForty { get; set; }

	[ProtoMember(51, IsRequired = false)]
	public bool isBasic { get; set; }

	[ProtoMember(54, IsRequired = false)]
	public string craftingLocationOverride { get; set; }

	[ProtoMember(52, IsRequired = false)]
	public string craftingRewardOverride { get; set; }

	[ProtoMember(53, IsRequired = false)]
	public int craftingRewardAmountOverride { get; set; }

	[ProtoMember(55, IsRequired = false)]
	public bool isRare { get; set; }

	[ProtoMember(61, IsRequired = false)]
	public string forEventId { get; set; }

	[ProtoMember(62, IsRequired = false)]
	public int ordersBonusBarPoints { get; set; }

	[ProtoMember(63, IsRequired = false)]
	public ProtoExpression customGrantExpression { get; set; }

	[ProtoMember(64, IsRequired = false)]
	public string dooberOverride { get; set; }

	[ProtoMember(65, IsRequired = false)]
	public string masteryId { get; set; }

	[ProtoMember(66, IsRequired = false)]
	[ResourcePathValidator]
	public string dooberPrefab { get; set; }

	[ProtoMember(73, IsRequired = false)]
	public bool prizeBoxStack { get; set; }

	[ProtoMember(69, IsRequired = false)]
	public string eventMilestoneGroup { get; set; }

	[ProtoMember(72, IsRequired = false)]
	public ProtoExpression eventCleanupExpression { get; set; }

	[ProtoMember(74, IsRequired = false)]
	public int selfDestructSeconds { get; set; }

	[ProtoMember(78, IsRequired = false)]
	public ProtoExpression selfDestructExpression { get; set; }

	[ProtoMember(75, IsRequired = false)]
	public ProtoExpression customNotifyExpression { get; set; }

	[ProtoMember(76, IsRequired = false)]
	[ResourcePathValidator]
	public string customNotifyPrefab { get; set; }

	[ProtoMember(77, IsRequired = false)]
	[ResourcePathValidator]
	public string poiDooberPrefab { get; set; }

	[ProtoMember(79, IsRequired = false)]
	public bool hideUpgradePanel { get; set; }

	[ProtoMember(80, IsRequired = false)]
	public ProtoExpression customUnlockExpression { get; set; }

	[ProtoMember(81, IsRequired = false)]
	public string customUnlockText { get; set; }

	[ProtoMember(82, IsRequired = false)]
	public bool hideTimer { get; set; }

	[ProtoMember(83, IsRequired = false)]
	public string prizeBoxId { get; set; }

	[ProtoMember(84, IsRequired = false)]
	public bool usePrizeBoxV2 { get; set; }

	[ProtoMember(85, IsRequired = false)]
	public string visual3D { get; set; }

	[ProtoMember(87, IsRequired = false)]
	public bool themedItem { get; set; }

	[ProtoMember(88, IsRequired = false)]
	public int NPCSellerCoinMultiplier { get; set; }

	[ProtoMember(89, IsRequired = false)]
	public int craftingLevelUnlockOverride { get; set; }

	[ProtoMember(90, IsRequired = false)]
	public bool craftingMaxOverflow { get; set; }

	/// <summary>
	/// Declared as a field, unlike the nearby members, but its ProtoMember tag still makes
	/// protobuf-net serialize it.
	/// </summary>
	[ProtoMember(91, IsRequired = false)]
	public long endTradeTimeStamp;

	[ProtoMember(92, IsRequired = false)]
	public bool isEventPoint { get; set; }

	[ProtoMember(93, IsRequired = false)]
	public int itemProgressPoints { get; set; }

	/// <summary>
	/// Minutes the item takes to make: its creation time.
	/// </summary>
	public float timeMinutes()
	{
		// Dividing by 60.0f forces floating-point division. For example, 90 seconds gives 1.5f,
		// while integer division would give 1.
		return creationTimeSeconds / 60.0f;
	}

	/// <summary>
	/// Has no ProtoMember tag, so serialization neither reads nor writes it, and it stays 0 until
	/// code assigns it.
	/// </summary>
	public int itemIndex { get; set; }
}
