/*
 * Describes a ruin market item: loot table, prefab and icon, three entry-cost item and amount
 * pairs, completion time, fast-finish cost, hero slots, a ruin type, mastery levels, and main and
 * alternate visuals with a selection expression. It also holds multi-stage construction fields.
 * IsComingSoon treats a negative levelUnlock, or a negative unlock expression result, as coming
 * soon.
 */
using Engine.Utility;
using ProtoBuf;
using Engine.Scripts.ProtoDB;
using UnityEngine;

[ProtoContract]
[ProtoDerivedFromData((int)ProtoData.Type.ProtoRuin, typeof(ProtoMarketItem))]
[ProtoRuinValidator]
public class ProtoRuin : ProtoMarketItem, IProtoItem, IProtoPrefab, IProtoVisual, IProtoMultiStageBuilding
{
    [ProtoMember(2, IsRequired = false)]
    public string lootTableId { get; set; }

    [ProtoMember(3, IsRequired = false)]
    [ResourcePathValidator(DataValidatorProblemSeverity.Error)]
    public string prefab { get; set; }

    [ProtoMember(4, IsRequired = false)]
    [IconReferenceValidator]
    public string icon { get; set; }

    [ProtoMember(5, IsRequired = false)]
    public string entryCostItem1 { get; set; }

    [ProtoMember(6, IsRequired = false)]
    public int entryCostAmount1 { get; set; }

    [ProtoMember(7, IsRequired = false)]
    public string entryCostItem2 { get; set; }

    [ProtoMember(8, IsRequired = false)]
    public int entryCostAmount2 { get; set; }

    [ProtoMember(9, IsRequired = false)]
    public string entryCostItem3 { get; set; }

    [ProtoMember(10, IsRequired = false)]
    public int entryCostAmount3 { get; set; }

    [ProtoMember(11, IsRequired = false)]
    public int timeRequiredForCompletionSeconds { get; set; }

    [ProtoMember(12, IsRequired = false)]
    public int fastFinishCost { get; set; }

    [ProtoMember(13, IsRequired = false)]
    public int numHeroSlots;

    [ProtoMember(14, IsRequired = false)]
    public string panTarget { get; set; }

    /// <summary>
    /// With IsRequired set, protobuf-net writes ruinType even when it holds the enum's default
    /// value.
    /// </summary>
    [ProtoMember(51, IsRequired = true)]
    public RuinType ruinType { get; set; }

    // FOR MULTI-STAGE
    [ProtoMember(52, IsRequired = false)] // replaces timeRequiredForCompletion and entryCost (above)
    public ProtoMasteryLevel[] masteryLevels;

    [ProtoMember(54, IsRequired= false)]
    public string visual { get; set; }

    [ProtoMember(55, IsRequired = false)]
    public string visualUI { get; set; }

    [ProtoMember(56, IsRequired = false)]
    public string altVisual { get; set; }

    [ProtoMember(57, IsRequired = false)]
    public string altVisualUI { get; set; }

    [ProtoMember(58, IsRequired = false)]
    public ProtoExpression altVisualExpression { get; set; }

    [ProtoMember(59, IsRequired = false)]
    public ProtoExpression unlockExpression { get; set; } //expression to determine when the market item should be unlocked

    // Default constructor for Protobuf-Net
    public ProtoRuin()
    {
        // Starting from an empty array means code reading masteryLevels sees zero entries, not
        // null, when the data carries none.
        masteryLevels = new ProtoMasteryLevel[0];
    }

    public string TrackType
    {
        get
        {
            // Only PrizedAnimal maps to prized_animals; every other ruin type maps to farm_scene.
            return ruinType == RuinType.PrizedAnimal ? "prized_animals" : "farm_scene";
        }
    }

    public bool IsComingSoon()
    {
        // Example: levelUnlock 5 with an expression that falls back to 1 gives false on both
        // sides, so the ruin is not coming soon. With levelUnlock -1 the || short-circuits, and
        // the ruin is coming soon without evaluating the expression.
        return levelUnlock < 0 || UnlockExpression() < 0;
    }

    public int UnlockExpression()
    {
        // The default 1 is non-negative, so falling back to it never makes IsComingSoon true on
        // its own.
        return unlockExpression.EvaluateOrDefault(1, new ProtoExpressionAutoEvalContext(this));
    }

    #region Multi-stage

    [ProtoMember(30, IsRequired = false)]
    public int constructionTimeSeconds { get; set; }

    [ProtoMember(31, IsRequired = false)]
    public int constructionAccelerationCashCost { get; set; }

    [ProtoMember(34, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoLootTable), false)]
    public string constructionLoot { get; set; }

    #endregion
}
