/*
 * Extends ProtoEventV2 with crafting event data: a list of phases plus last-chance time, price and
 * currency. Each phase names a reward loot table, a main quest and sub-quests, a buy-through
 * discount, an adaptive tuning entry, and an unlock expression and price.
 */
using ProtoBuf;
using PlatformUnityIL;


[ProtoContract]
[ProtoDerivedFromData(239, typeof(ProtoEventV2))]
[ProtoCraftingEventV2Validator]
public class ProtoCraftingEventV2 : ProtoEventV2
{
    [ProtoMember(1000, IsRequired = false)]
    public ProtoCraftingEventV2Phase[] phases;

    [ProtoMember(1001, IsRequired = false)]
    public int lastChanceTimeSeconds;

    [ProtoMember(1002, IsRequired = false)]
    public int lastChanceBuyPrice;

    [ProtoIdReferenceValidator(typeof(ProtoInventoryItem), false)]
    [ProtoMember(1003, IsRequired = false)]
    public string lastChanceBuyCurrency;
}

[ProtoContract]
public class ProtoCraftingEventV2Phase
{
    [ProtoMember(2, IsRequired = false)]
    public string phaseId;

    [ProtoIdReferenceValidator(typeof(ProtoLootTable), true)]
    [ProtoMember(3, IsRequired = false)]
    public string rewardsLootTableId;

    [ProtoIdReferenceValidator(typeof(ProtoQuest), true)]
    [ProtoMember(4, IsRequired = false)]
    public string phaseQuestId;

    [ProtoIdArrayReferenceValidator(typeof(ProtoQuest), false)]
    [ProtoMember(6, IsRequired = false)]
    public string[] subPhaseQuestIds;

    /// <summary>
    /// The upper bound is float.MaxValue, so only the lower bound of 0 actually limits the
    /// discount.
    /// </summary>
    [FloatRangeValidator(0f, 3.4028235E+38f)]
    [ProtoMember(7, IsRequired = false)]
    public float buyThroughDiscount;

    [ProtoMember(8, IsRequired = false)]
    public string adaptiveTuningId;

    /// <summary>
    /// Unlike adaptiveTuningId above, which holds only a string, this embeds a tuning object that
    /// carries its own phaseId.
    /// </summary>
    [ProtoMember(9, IsRequired = false)]
    public ProtoCraftingEventV2AdaptiveTuning adaptiveTuning;

    [ProtoMember(10, IsRequired = false)]
    public ProtoExpression unlockExpression;

    [ProtoMember(11, IsRequired = false)]
    public int unlockPrice;
}

[ProtoContract]
public class ProtoCraftingEventV2AdaptiveTuning
{
    [ProtoMember(8, IsRequired = false)]
    public string phaseId;

    /// <summary>
    /// Builds the text by concatenation. A phaseId of "p1" gives "dataId: p1", and a null phaseId
    /// gives "dataId: " because concatenating null adds nothing.
    /// </summary>
    public override string ToString()
    {
        return "dataId: " + phaseId;
    }
}
