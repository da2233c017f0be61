/*
 * Protobuf-net data for event-board events: a pool record with a start expression, active seconds
 * and level-bounded pool items, and an event record with milestones, UI text and icon keys, a
 * session boost and level-bounded quest sources. Each of the two ProtoData classes carries its own
 * class-level validator. Most string fields name other records, text keys or icons, and reference
 * validators check them.
 */
using ProtoBuf;
using Boomlagoon.JSON;

[ProtoContract()]
[ProtoEventBoardEventPoolValidator]
[ProtoDerivedFromData(286, typeof(ProtoData))]
public class ProtoEventBoardEventPool : ProtoData
{
    /// <summary>
    /// IsRequired on these pool fields makes protobuf-net write them even when they hold default
    /// values.
    /// </summary>
    [ProtoMember(2, IsRequired = true)] public ProtoExpression startTimestamp;
    [ProtoMember(3, IsRequired = true)] public int secondsActive;
    [ProtoMember(4, IsRequired = true)] public string poolItemId;
    [ProtoMember(5, IsRequired = false)] public ProtoEventBoardEventPoolItem[] poolItems;
}

[ProtoContract()]
public class ProtoEventBoardEventPoolItem
{
    [ProtoMember(2, IsRequired = true)] public string poolItemId;
    [ProtoMember(3, IsRequired = true)] public string template;
    [ProtoMember(4, IsRequired = false)] public int minLevel;
    [ProtoMember(5, IsRequired = false)] public int maxLevel;
    /// <summary>
    /// Unlike the required poolItemId and template, the level bounds, weight and duration are
    /// optional and keep their C# defaults when absent.
    /// </summary>
    [ProtoMember(6, IsRequired = false)] public ProtoExpression weight;
    [ProtoMember(7, IsRequired = false)] public int duration;
}

[ProtoContract()]
[ProtoEventBoardEventValidator]
[ProtoDerivedFromData(252, typeof(ProtoData))]
public class ProtoEventBoardEvent : ProtoData
{   
    [ProtoMember(2, IsRequired = true)] public string eventID;
    [ProtoMember(3, IsRequired = true)] public EventBoardType type;
    /// <summary>
    /// An auto-property rather than a field; protobuf-net serializes it through its accessors, and
    /// its value is validated as a ProtoBoost id.
    /// </summary>
    [ProtoMember(6, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoBoost))]
    public string sessionBoostId { get; set; }
    [ProtoMember(8, IsRequired = false)] public ProtoExpression[] milestones;
    /// <summary>
    /// Each element must be a ProtoLootTable id; the milestone arrays are separate members, and
    /// this class enforces no length rule between them.
    /// </summary>
    [ProtoMember(9, IsRequired = false)] 
    [ProtoIdArrayReferenceValidator(typeof(ProtoLootTable))]
    public string[] milestoneLootTables;
    [ProtoMember(10, IsRequired = false)]
    [IconArrayReferenceValidator]
    public string[] milestoneIncompleteIcons;
    [ProtoMember(11, IsRequired = false)] public string[] milestoneIncompleteRewardId;

    /// <summary>
    /// This and the other text keys below are checked by StringReferenceValidator against
    /// "Dialogs".
    /// </summary>
    [ProtoMember(12, IsRequired = false)]
    [StringReferenceValidator("Dialogs")] 
    public string descriptionTitleKey;

    [ProtoMember(13, IsRequired = false)]
    [StringReferenceValidator("Dialogs")] 
    public string descriptionKey;

    [ProtoMember(14, IsRequired = false)]
    [IconReferenceValidator]
    public string icon;

    [ProtoMember(15, IsRequired = false)]
    [IconReferenceValidator]
    public string bonusIcon;

    [ProtoMember(16, IsRequired = false)]
    [StringReferenceValidator("Dialogs")] 
    public string bonusQuantityKey;

    [ProtoMember(17, IsRequired = false)]
    [StringReferenceValidator("Dialogs")] 
    public string bonusDescriptionKey;

    [ProtoMember(18, IsRequired = false)]
    public ProtoEventBoardEventQuestSource[] quests;
}

#region Supporting classes
/// <summary>
/// Links an event name to a quest id within a level range; all four fields are required.
/// </summary>
[ProtoContract()]
public class ProtoEventBoardEventQuestSource
{
    [ProtoMember(2, IsRequired = true)] public string eventName;
    [ProtoMember(3, IsRequired = true)] public string questId;
    [ProtoMember(4, IsRequired = true)] public int minLevel;
    [ProtoMember(5, IsRequired = true)] public int maxLevel;
}
#endregion
