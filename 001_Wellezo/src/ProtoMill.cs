/*
 * Declares the protobuf-net data contracts for mill recipes, loot entries, loot tables,
 * decorations, mills and heroes. Loot entries form an inheritance chain: fixed info is the base,
 * base random info extends it, and random and hero info each extend that. Each level is registered
 * through ProtoDerivedFromData, and ProtoLootTable holds one array per leaf type. The number on
 * each ProtoMember attribute is that member's wire tag, so renumbering a tag changes the
 * serialized format. Validator attributes attach checks to string ids, resource paths and icons.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

// NOTE when defining new proto types, use names of the form:
// Proto<BaseType> and <BaseType>Proto
// where <BaseType> is the object name with the "Proto" prefix removed

[ProtoContract()]
public class ProtoMillRecipe
{
    /// <summary>
    /// These values are the wire tags of the members below. Renumbering one makes data written
    /// earlier load into a different member, or into none.
    /// </summary>
    protected enum Fields
    {
        COSTS = 1,
        TIME = 2,
        LOOT = 3,
        ITEM = 4,
		UNLOCKED_LEVEL = 5,
		VISIBLE_EXPRESSION = 6,
		
        LAST,
    }

    /// <summary>
    /// Key: item id
    /// Value: quantity
    /// </summary>
    [ProtoMember((int)Fields.COSTS, IsRequired = false)]
    [ProtoIdArrayReferenceValidator(typeof(ProtoInventoryItem), true)]
    public KeyValuePair<string, int>[] costs { get; set; }

    [ProtoMember((int)Fields.TIME, IsRequired = false)]
    public int waitTime;

    [ProtoMember((int)Fields.LOOT, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoLootTable), true)]
    public string lootTableId; // guarantees dropping a random loot
    
    [ProtoMember((int)Fields.ITEM, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoInventoryItem))]
    public string lootItem; // directly drops a specific item

    [ProtoMember((int)Fields.UNLOCKED_LEVEL, IsRequired = false)]
    public int levelUnlock;
	
	[ProtoMember((int)(Fields.VISIBLE_EXPRESSION), IsRequired = false)]
    public ProtoExpression visibleExpression { get; set; }
}

[ProtoContract()]
public class ProtoFixedLootInfo
{
    /// <summary>
    /// This enum uses tags 1 to 10. ProtoBaseRandomLootInfo continues from 11, and its two
    /// subclasses continue from 15, so a derived member never reuses one of its base's numbers.
    /// </summary>
    protected enum Fields
    {
        ITEM = 1,
        /// <summary>
        /// These values are implicit, counting on from ITEM: AMOUNT is 2 and SHOW_IN_UI is 3. That
        /// leaves no gap before the explicit DOOBER_AMOUNT = 4.
        /// </summary>
        AMOUNT,
        SHOW_IN_UI,

        DOOBER_AMOUNT = 4,
        MAX_DOOBER = 5,

        FILTER_EXPRESSION = 6,
        AMOUNT_EXPRESSION = 7,

        BYPASS_LEVEL_CHECK = 8,
        ALLOW_MAX_OVERFLOW = 9,

        IS_SPECIAL_ITEM = 10,

        LAST
    }

    [ProtoMember((int)Fields.ITEM, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoData), true)]
    public string item;

    [ProtoMember((int)Fields.AMOUNT, IsRequired = false)]
    public int amount;
    
    [ProtoMember((int)Fields.SHOW_IN_UI, IsRequired = false)]
	public bool showInUI { get; set; }
	
	[ProtoMember((int)Fields.DOOBER_AMOUNT, IsRequired = false)]
	public int dooberAmount = 0;

	[ProtoMember((int)Fields.MAX_DOOBER, IsRequired = false)]
	public int maxDoober;
	
	[ProtoMember((int)Fields.FILTER_EXPRESSION, IsRequired = false)]
    public ProtoExpression filterExpression { get; set; }
    
    [ProtoMember((int)Fields.AMOUNT_EXPRESSION, IsRequired = false)]
    public ProtoExpression amountExpression { get; set; }

    [ProtoMember((int)(Fields.BYPASS_LEVEL_CHECK), IsRequired = false)]
    public bool bypassLevelCheck { get; set; }
    
    [ProtoMember((int)(Fields.ALLOW_MAX_OVERFLOW), IsRequired = false)]
    public bool allowMaxOverflow { get; set; }

    [ProtoMember((int)(Fields.IS_SPECIAL_ITEM), IsRequired = false)]
    public bool isSpecialItem { get; set; }
}

[ProtoContract]
[ProtoDerivedFromData(401, typeof(ProtoFixedLootInfo))]
public class ProtoBaseRandomLootInfo : ProtoFixedLootInfo
{
    protected enum Fields
    {
        /// <summary>
        /// Only DROP_RATE is pinned, to 11. The next three entries follow as 12, 13 and 14, so
        /// GUARANTEE_WITH_BIG_POISKIP is written with tag 14.
        /// </summary>
        DROP_RATE = 11,
        DROP_RATE_EXPRESSION,
        USE_PUSH_PULL,
        GUARANTEE_WITH_BIG_POISKIP,
		
        LAST
    }

    [ProtoMember((int)Fields.DROP_RATE, IsRequired = false)]
    public float dropRate;

    [ProtoMember((int)Fields.DROP_RATE_EXPRESSION, IsRequired = false)]
    public ProtoExpression dropRateExpression { get; set; }

    [ProtoMember((int)Fields.GUARANTEE_WITH_BIG_POISKIP, IsRequired = false)]
    public bool guaranteeWithBigPOISkip { get; set; }

    /// <summary>
    /// This field has no ProtoMember attribute, so protobuf-net neither writes it nor reads it. It
    /// only ever holds a value assigned in memory.
    /// </summary>
    public string firstTimeFlag;
}

[ProtoContract]
[ProtoDerivedFromData(411, typeof(ProtoBaseRandomLootInfo))]
public class ProtoRandomLootInfo : ProtoBaseRandomLootInfo
{
    protected enum Fields
    {
        /// <summary>
        /// HERO in the sibling ProtoHeroLootInfo also uses tag 15. No conflict arises, because an
        /// entry is one subtype or the other, and both build only on the base random fields.
        /// </summary>
        XOR_GROUP = 15,

        LAST
    }

    [ProtoMember((int)Fields.XOR_GROUP, IsRequired = false)]
    public string xorGroup;

    /// <summary>
    /// Like firstTimeFlag, this field has no ProtoMember attribute and is left out of
    /// serialization.
    /// </summary>
    public string ownerBoostId;
}

[ProtoContract]
[ProtoDerivedFromData(412, typeof(ProtoBaseRandomLootInfo))]
public class ProtoHeroLootInfo : ProtoBaseRandomLootInfo
{
    protected enum Fields
    {
        /// <summary>
        /// HERO is 15, so ADD_AMOUNT becomes 16 and FIRST_TIME_GUARANTEE becomes 17. HERO_TYPE is
        /// set to 18 explicitly, which keeps its tag if an entry is later inserted above it.
        /// </summary>
        HERO = 15,
        ADD_AMOUNT,
        FIRST_TIME_GUARANTEE,

        HERO_TYPE = 18,

        LAST
    }

    [ProtoMember((int)Fields.HERO, IsRequired = false)]
    public string hero;

    [ProtoMember((int)Fields.ADD_AMOUNT, IsRequired = false)]
    public int addAmount;
    
    [ProtoMember((int)Fields.FIRST_TIME_GUARANTEE, IsRequired = false)]
    public bool firstTimeGuarantee;

    [ProtoMember((int)Fields.HERO_TYPE, IsRequired = false)]
    public string heroType { get; set; }
}

[ProtoContract()]
[ProtoDerivedFromData(201, typeof(ProtoData))]
[ProtoLootTableValidator]
public class ProtoLootTable : ProtoData, IProtoLootTable
{
    /// <summary>
    /// Fixed, random and hero drops live in separate arrays. Each element is typed to its own
    /// subclass and carries that subclass's extra fields.
    /// </summary>
    [ProtoMember(2, IsRequired = false)]
    public ProtoFixedLootInfo[] fixedDrops;

    [ProtoMember(3, IsRequired = false)]
    public ProtoRandomLootInfo[] randomDrops;
	
	[ProtoMember(4, IsRequired = false)]
	public ProtoHeroLootInfo[] heroDrops;

    [ProtoMember(5, IsRequired = false)]
    [IconReferenceValidator]
    public string icon { get; set; }

    [ProtoMember(6, IsRequired = false)]
    [ResourcePathValidator]
    public string prefab { get; set; }
    
    [ProtoMember(7, IsRequired = false)]
    [ProtoIdArrayReferenceValidator(typeof(ProtoInventoryItem), true)]
    public KeyValuePair<string, int>[] purchaseCosts { get; set; }
    
    [ProtoMember(8, IsRequired = false)]
    public string groups { get; set; }
    
    /// <summary>
    /// This property splits the serialized comma list on every comma without trimming. For example,
    /// "a,b" gives ["a","b"], "a, b" gives ["a"," b"], and "a,,b" gives three entries, one of them
    /// empty. A null or empty value returns null, not an empty array, so callers must check for
    /// null.
    /// </summary>
    public string[] Groups
    {
        get
        {
            if (!string.IsNullOrEmpty(groups))
            {
                return groups.Split(new char[]{','});
            }
            else
            {
                return null;
            }
        }
    }
    
    /// <summary>
    /// protobuf-net runs this constructor before reading the data. A table whose data omits a drop
    /// list therefore still has an empty, non-null array to iterate.
    /// </summary>
    public ProtoLootTable()
    {
        fixedDrops = new ProtoFixedLootInfo[0];
        randomDrops = new ProtoRandomLootInfo[0];
        heroDrops = new ProtoHeroLootInfo[0];
    }
}

[ProtoContract()]
[ProtoDerivedFromData(202, typeof(ProtoMarketItem))]
public class ProtoDecoration : ProtoMarketItem, IProtoItem, IProtoPrefab, IProtoMarketLimitedTime
{
    [ProtoMember(2, IsRequired = false)]
    [IconReferenceValidator]
    public string icon { get; set; }

    [ProtoMember(3, IsRequired = false)]
    [ResourcePathValidator(DataValidatorProblemSeverity.Error)]
    [PrefabMeshValidator(
            new string[] {
                "FV2_Buildings",
                "FV2_Buildings2",
                "FV2_Buildings3"
            },
            40
        )]
    public string prefab { get; set; }

    [ProtoMember(4, IsRequired = false)]
    public ProtoExpression groupLimitExpression { get; set; }

    [ProtoMember(5, IsRequired = false)]
    public string visualHeadUI { get; set; }

    [ProtoMember(36, IsRequired = false)]
    public bool isTemp { get; set; }

    [ProtoMember(37, IsRequired = false)]
    public ProtoExpression limitedTimeDuration { get; set; }

    [ProtoMember(60, IsRequired = false)]
    public ProtoExpression limitedTimeExpression { get; set; }
}

/// <summary>
/// Tag numbers in this type are scattered and out of order, and some numbers match those
/// ProtoDecoration uses for other members. Each number only has to be unique within this type's own
/// members.
/// </summary>
[ProtoContract()]
[ProtoDerivedFromData(204, typeof(ProtoMarketItem))]
[ProtoMillValidator]
public class ProtoMill : ProtoMarketItem, IProtoItem, IProtoPrefab, IProtoVisual, IProtoMultiStageBuilding, IProtoMarketLimitedTime
{
    /// <summary>
    /// Nothing here initializes this property, so a mill whose data lists no recipes deserializes
    /// with a null recipeList. This differs from the empty arrays ProtoLootTable starts with.
    /// </summary>
    [ProtoMember(2, IsRequired = false)]
    public ProtoMillRecipe[] recipeList { get; set; }

    [ProtoMember(52, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoSound), false)]
    public string collectSound { get; set; }

    [ProtoMember(45, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoSound), false)]
    public string onTapToolInteractSound { get; set; }

    [ProtoMember(46, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoSound), false)]
    public string onTapToolCompleteSound { get; set; }

    [ProtoMember(57, IsRequired = false)]
    public bool allowKeyBuyout { get; set; }

    [ProtoMember(21, IsRequired = false)]
    public int constructionTimeSeconds { get; set; }
    [ProtoMember(22, IsRequired = false)]
    public int constructionAccelerationCashCost { get; set; }
    
    [ProtoMember(30, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoLootTable))]
    public string constructionLoot { get; set; }

    [ProtoMember(66, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoRuin))]
    public string ruinId { get; set; }
    
    [ProtoMember(67, IsRequired = false)]
    public string groupDisplayName { get; set; }

    [ProtoMember(60, IsRequired = false)]
    public ProtoExpression limitedTimeExpression { get; set; }

    [ProtoMember(68, IsRequired = false)]
    public ProtoExpression limitedTimeDuration { get; set; }

    [ProtoMember(17, IsRequired = false)]
    [ResourcePathValidator(DataValidatorProblemSeverity.Error)]
    [PrefabMeshValidator(510)]
    [PrefabMVBinderValidator]
    public string prefab { get; set; }

    [ProtoMember(58, IsRequired = false)]
    [ResourcePathValidator]
    [PrefabMeshValidator(510)]
    public string visual { get; set; }

    [ProtoMember(59, IsRequired = false)]
    [ResourcePathValidator]
    public string visualUI { get; set; }

    [ProtoMember(61, IsRequired = false)]
    [ResourcePathValidator]
    public string altVisual { get; set; }
    
    [ProtoMember(62, IsRequired = false)]
    [ResourcePathValidator]
    public string altVisualUI { get; set; }
    
    [ProtoMember(63, IsRequired = false)]
    public ProtoExpression altVisualExpression { get; set; }

    [ProtoMember(19, IsRequired = false)]
    [IconReferenceValidator]
    public string icon { get; set; }

    [ProtoMember(64, IsRequired = false)]
    public bool startHarvestable { get; set; }

    [ProtoMember(65, IsRequired = false)]
    public int finishCostOverride { get; set; }

    /// <summary>
    /// This method builds the id by concatenation: a groupName of "Barn" gives
    /// "Barn_FullyGrownHarvested_loot". A null groupName concatenates as empty and yields
    /// "_FullyGrownHarvested_loot".
    /// </summary>
    public string GetFullyGrownHarvestedLootTableId()
    {
        return groupName + "_FullyGrownHarvested_loot";
    }

    [ProtoMember(69, IsRequired = false)]
    [ResourcePathValidator]
    public string visualHeadUI { get; set; }
    
    [ProtoMember(70, IsRequired = false)]
    public string permDecoToGrant { get; set; }

    [ProtoMember(71, IsRequired = false)]
    public bool isHarvestableDeco { get; set; }
    
    [ProtoMember(72, IsRequired = false)]
    public string expiryDialogName { get; set; }

    [ProtoMember(73, IsRequired = false)]
    public bool BoostNotApplied { get; set; }
}

[ProtoContract()]
[ProtoDerivedFromData(205, typeof(ProtoMarketItem))]
[ProtoHeroValidator]
public class ProtoHero : ProtoMarketItem, IProtoItem, IProtoPrefab, IProtoVisual, IProtoMarketLimitedTime
{
    /// <summary>
    /// This constructor starts specialItems as an empty array, so a hero with no special items in
    /// its data exposes an empty list rather than null.
    /// </summary>
    public ProtoHero()
    {
        specialItems = new string[0];
    }

    [ProtoMember(31, IsRequired = false)]
    public string gender { get; set; }

    /// <summary>
    /// This member is marked required, so protobuf-net always writes it and rejects a hero message
    /// that lacks it. The same applies to visualUI and visualHeadUI.
    /// </summary>
    [ProtoMember(32, IsRequired = true)]
    public HeroType heroType { get; set; }

    [ProtoMember(33, IsRequired = false)]
    public int sortPriority { get; set; }

    [ProtoMember(34, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoRuin), false, typeof(IProtoMarketItem))]
    public string unlockWithRuin { get; set; }

    [ProtoMember(35, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoHeroHouse), false, typeof(ProtoRuin))]
    public string heroHouse { get; set; }

    [ProtoMember(36, IsRequired = false)]
    public int reservedHeroHousePosition { get; set; }

    [ProtoMember(37, IsRequired = false)]
    [ResourcePathValidator]
    [PrefabMeshValidator(600)]
    public string visual { get; set; }

    [ProtoMember(38, IsRequired = true)]
    [ResourcePathValidator]
    public string visualUI { get; set; }

    [ProtoMember(39, IsRequired = false)]
    [ResourcePathValidator]
    public string altVisual { get; set; }

    [ProtoMember(40, IsRequired = false)]
    [ResourcePathValidator]
    public string altVisualUI { get; set; }

    [ProtoMember(41, IsRequired = false)]
    public ProtoExpression altVisualExpression { get; set; }

    [ProtoMember(42, IsRequired = true)]
    [ResourcePathValidator]
    public string visualHeadUI { get; set; }
    [ProtoMember(2, IsRequired = false)]
    [IconReferenceValidator]
    public string icon { get; set; }
    
    [ProtoMember(3, IsRequired = false)]
    [ResourcePathValidator(DataValidatorProblemSeverity.Error)]
    public string prefab { get; set; }

    [ProtoMember(43, IsRequired = false)]
    public string overrideHeroId { get; set; } // this hero can only be summoned if the overriding hero is currently summoned

    /// <summary>
    /// This property has no ProtoMember attribute, so it is never serialized. Unlike
    /// overrideHeroId, it is absent from the data.
    /// </summary>
    public string overridenByHeroId { get; set; }

    [ProtoMember(22, IsRequired = false)]
    [ProtoIdArrayReferenceValidator(typeof(ProtoInventoryItem), false)]
    public string[] specialItems { get; set; }
	
	[ProtoMember(45, IsRequired = false)]
    public string expirationMotdId { get; set; }

    [ProtoMember(46, IsRequired = false)]
    [StringReferenceValidator("Dialogs", 0, true)]
    public string customPurchaseLocKey { get; set; }

    [ProtoMember(47, IsRequired = false)]
    public bool isTemp { get; set; }

    [ProtoMember(21, IsRequired = false)]
    public ProtoExpression limitedTimeExpression { get; set; }
	
	[ProtoMember(23, IsRequired = false)]
    public ProtoExpression limitedTimeDuration { get; set; }

    [ProtoMember(24, IsRequired = false)]
    public ProtoExpression lendingEligibilityExpression { get; set; }

    [ProtoMember(25, IsRequired = false)]
    public bool canLend { get; set; }

    [ProtoMember(26, IsRequired = false)]
    public string nameColor { get; set; }

    [ProtoMember(27, IsRequired = false)]
    public string purchaseConfirmPrefab { get; set; }

    [ProtoMember(28, IsRequired = false)]
    public float purchaseConfirmAnchorScale { get; set; }

    /// <summary>
    /// IsPet is true for exactly four types: Dog, Cat, Collectible and LimitedTime. Every other
    /// HeroType value returns false.
    /// </summary>
    public bool IsPet { 
        get {
            return heroType == HeroType.Dog ||
                heroType == HeroType.Cat ||
                heroType == HeroType.Collectible ||
                heroType == HeroType.LimitedTime;
        }
    }
}
