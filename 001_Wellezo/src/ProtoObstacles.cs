using ProtoBuf;
using Engine.Scripts.ProtoDB;

[ProtoContract]
[ProtoDerivedFromData((int)ProtoData.Type.ProtoObstacles, typeof(ProtoMarketItem))]
public class ProtoObstacles : ProtoMarketItem, IProtoPrefab, IProtoHardCashOverride
{
    /// <summary>
    /// Field numbers identify data that is already serialized. Renumbering a member stops older
    /// data from loading into it.
    /// </summary>
    [ProtoMember(5, IsRequired = false)]
    public float removeDurationSeconds { get; set; }
    
    [ProtoMember(6, IsRequired = false)]
    public string finalLootTableId { get; set; }   // what item(s) are granted to the player once the act of actually removing the obstacle is complete
       
    [ProtoMember(7, IsRequired = false)]
    [ResourcePathValidator(DataValidatorProblemSeverity.Error)]
    public string prefab { get; set; }
    
    [ProtoMember(8, IsRequired = false)]
    public bool allowKeyBuyout { get; set; }    // the "use a key" alternative cost to clear this obstacle. cost is determined by the # of key-or-better parts remaining
    
    /// <summary>
    /// When useAllClearingParts is false, any one of these parts may be enough. When it is true,
    /// every part listed here must be cleared.
    /// </summary>
    [ProtoMember(9, IsRequired = false)]
    public ProtoObstacleClearingPart[] clearingParts { get; set; } // a list of ways to partially "clear" an Obstacle. once all parts are cleared, it can be removed.

    [ProtoMember(10, IsRequired = false)]
    public int maxUse { get; set; }

    [ProtoMember(11, IsRequired = false)]
    public string destroyingItems { get; set; } // Itemstrings indicating what should happen when this obstacle is cleared 

    [ProtoMember(12, IsRequired = false)]
    public int unlockLevel { get; set; }

    [ProtoMember(13, IsRequired = false)]
    public ProtoExpression gameboardVisibleExpression { get; set; }

    [ProtoMember(14, IsRequired = false)]
    public bool generateOnExpansion { get; set; }

    [ProtoMember(15, IsRequired = false)]
    public int fastFinishCost { get; set; }

    /// <summary>
    /// This is a long, unlike secondsBetweenRespawns, so the two timers cannot be swapped without a
    /// cast.
    /// </summary>
    [ProtoMember(16, IsRequired = false)]
    public long coolDownTime { get; set; }

    [ProtoMember(17, IsRequired = false)]
    public bool useClearingPart { get; set; }

    [ProtoMember(18, IsRequired = false)]
    public bool autoCollect { get; set; }

    /// <summary>
    /// The number of seconds that must pass after the Piece is collected before the
    /// Piece can be respawned.
    /// </summary>
    [ProtoMember(19, IsRequired = false)]
    public int secondsBetweenRespawns { get; set; }

    /// <summary>
    /// An expression that determines how many of these pieces will respawn when this one is collected.
    /// </summary>
    [ProtoMember(20, IsRequired = false)]
    public ProtoExpression numToRespawnExpression { get; set; }

    /// <summary>
    /// The expression that determines if the obstacle making the building inaccessible.
    /// Intended for Buildings that are in front of a load line, multistage building locked
    /// by obstacle stage 3
    /// NOTE: This and requiredExpanded are mutually exlusive. If an obstacle should do both,
    /// it is more performant to create a single ProtoExpression that does both.
    /// </summary>
    [ProtoMember(21, IsRequired = false)]
    public ProtoExpression gameboardLockedExpression { get; set; }

    /// <summary>
    /// The built-in dialog to show when the Obstacle is tapped on the Gameboard.
    /// NOTE: not setting this (populating with "") results in collection-prompt-dialog, generally safe
    /// </summary>
    [ProtoMember(22, IsRequired = false)]
    public string collectDialogPath { get; set; }

    /// <summary>
    /// If an Obstacle should be visible regardless of whether its plot is expanded,
    /// set this property to true. If this property is not set, the Obstacle will not
    /// be visible if its plot is not expanded.
    /// </summary>
    [ProtoMember(23, IsRequired = false)]
    public bool ignoreExpandedCheck { get; set; }

    /// <summary>
    /// If set, the Obstacle will show its name when tapping on it, regardless of the
    /// type of data protoId assigned. Does nothing if the data protoId doesn't match
    /// a valid Jam protoId.
    /// </summary>
    [ProtoMember(24, IsRequired = false)]
    public bool forceShowNameOnSelect { get; set; }

    /// <summary>
    /// Determines whether all available ClearingParts must be used to clear the Obstacle.
    /// </summary>
    [ProtoMember(25, IsRequired = false)]
    public bool useAllClearingParts { get; set; }

    /// <summary>
    /// Should the number of Obstacle uses left be shown on this Obstacle on the gameboard?
    /// </summary>
    [ProtoMember(26, IsRequired = false)]
    public bool showNumUsesLeft { get; set; }

    /// <summary>
    /// Set to true if this Obstacle should be destroyed rather than absorbed when clicking
    /// on Near Me cards.
    /// </summary> 
    [ProtoMember(27, IsRequired = false)]
    public bool isDestroyable { get; set; }

    /// <summary>
    /// This is read through IProtoHardCashOverride. It is kept separate from fastFinishCost, which
    /// stays a plain stored value.
    /// </summary>
    [ProtoMember(28, IsRequired = false)]
    public bool overrideHardCashPrice { get; set; }
}
