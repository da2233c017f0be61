using ProtoBuf;

/// <summary>
/// One scheduled live event. The time window, the requirements and the art lists all load with this
/// record. Proto field numbers 1, 5 and 8 are not used here, so an existing number must not be
/// reused for another field.
/// </summary>
[ProtoContract()]
public class ProtoArtSchedule : ProtoData
{
    /// <summary>
    /// Start time of the event.
    /// </summary>
    [ProtoMember(2, IsRequired = false)]
    public ProtoExpression startTime;

    /// <summary>
    /// End time of the event.
    /// </summary>
    [ProtoMember(3, IsRequired = false)]
    public ProtoExpression endTime;

    /// <summary>
    /// Art to place into the HUD.
    /// </summary>
    [ProtoMember(4, IsRequired = false)]
    public ProtoArtScheduleHud[] hudArt;

    /// <summary>
    /// Art to place into the GameBoard.
    /// </summary>
    [ProtoMember(6, IsRequired = false)]
    public ProtoArtScheduleGameBoard[] gameBoardArt;

    /// <summary>
    /// JSON expression containing requirements to evaluate before loading this Art Schedule.
    /// </summary>
    [ProtoMember(7, IsRequired = false)]
    public ProtoExpression requirements;

    /// <summary>
    /// Data driven art scheduling.
    /// E.g. swap giftbox prefab for a tile based on data set in EventGiftBoxTile.json.
    /// </summary>
    [ProtoMember(9, IsRequired = false)]
    public ProtoArtScheduleProtoData[] protoDataArt;

    /// <summary>
    /// Anchor prefab to spawn under the hud art gameobject (PopupCanvas) to run cleanup code that destroys event events/quests/etc upon end.
    /// </summary>
    [ResourcePathValidator()]
    [ProtoMember(10, IsRequired = false)]
    public string cleanupDialogPrefab;

    /// <summary>
    /// The type of update event that will signal this art schedule to restart. The update time is in expression variable timeSinceLastApplyMs.
    /// </summary>
    [ProtoMember(11, IsRequired = false)]
    public ArtScheduleUpdateEventTypes[] updateTypes;

    /// <summary>
    /// Id of the respawn group, used to set to respawn.
    /// </summary>
    [ProtoIdReferenceValidator(typeof(ProtoArtScheduleRespawnGroup))]
    [ProtoMember(12, IsRequired = false)]
    public string respawnGroupId;
}

/// <summary>
/// Art spawned into a HUD anchor. Every field is optional on the wire, so any of them can come
/// through as null.
/// </summary>
[ProtoContract()]
public class ProtoArtScheduleHud
{
    /// <summary>
    /// Another animation with the same ID will stop/replace this one.
    /// Make sure same ID is unique within the entire data set OR if you reference this ID anywhere else within the whole json.
    /// </summary>
    [ProtoMember(1, IsRequired = false)]
    public string id;

    /// <summary>
    /// Path to the prefab for the Hud Art to load.
    /// </summary>
    [ResourcePathValidator()]
    [ProtoMember(2, IsRequired = false)]
    public string prefab;

    /// <summary>
    /// The type of anchor to place this hud art under, IE PopupCanvas or StaticScreenCanvas.
    /// </summary>
    [ProtoMember(3, IsRequired = false)]
    public string anchor;

    /// <summary>
    /// Optionally pass in a param to the spawned prefab GameObject. 
    /// </summary>
    [ProtoMember(4, IsRequired = false)]
    public string param1;
    /// <summary>
    /// Optional gameObject name to spawn under a specific anchor
    /// </summary>
    [ProtoMember(5, IsRequired = false)]
    public string anchorName;
}

/// <summary>
/// Art spawned onto the game board. It has no anchor of its own, so placement goes by the parent
/// name and usePrefabPosition.
/// </summary>
[ProtoContract()]
public class ProtoArtScheduleGameBoard
{
    /// <summary>
    /// Another animation with the same ID will stop/replace this one.
    /// Make sure same ID is unique within the entire data set OR if you reference this ID anywhere else within the whole json.
    /// </summary>
    [ProtoMember(1, IsRequired = false)]
    public string id;

    /// <summary>
    /// Path to the prefab for the Art to load.
    /// </summary>
    [ResourcePathValidator()]
    [ProtoMember(2, IsRequired = false)]
    public string prefab;

    /// <summary>
    /// Optionally pass in a param to the spawned prefab GameObject. 
    /// </summary>
    [ProtoMember(3, IsRequired = false)]
    public string param1;

    /// <summary>
    /// Optional gameObject name to spawn under.
    /// </summary>
    [ProtoMember(4, IsRequired = false)]
    public string parent;

    /// <summary>
    /// Should we keep the world position of the prefab or should we use the prefab transforms?
    /// </summary>
    [ProtoMember(5, IsRequired = false)]
    public bool usePrefabPosition;
}

/// <summary>
/// Art attached to the prefab of another proto entity, matched by protoId, rather than to the HUD
/// or the board.
/// </summary>
[ProtoContract()]
public class ProtoArtScheduleProtoData
{
    /// <summary>
    /// Another animation with the same ID will stop/replace this one.
    /// Make sure same ID is unique within the entire data set OR if you reference this ID anywhere else within the whole json.
    /// </summary>
    [ProtoMember(1, IsRequired = false)]
    public string id;

    /// <summary>
    /// The id of the proto entity to trigger this art on.
    /// </summary>
    [ProtoMember(2, IsRequired = false)]
    public string protoId;

    /// <summary>
    /// Path to the prefab for the anchor/art to add to a given proto's prefab.
    /// This prefab will be added as a child to proto anchor/data's prefab.
    /// </summary>
    [ResourcePathValidator()]
    [ProtoMember(3, IsRequired = false)]
    public string anchorPrefab;

    /// <summary>
    /// The name of the child node within anchorPrefab to add this animation to.
    /// </summary>
    [ProtoMember(4, IsRequired = false)]
    public string childName;

    /// <summary>
    /// Used to pass arbitrary information to ProtoArtSchedule. Example: "", "Remove", etc.
    /// </summary>
    [ProtoMember(5, IsRequired = false)]
    public string param1;
}
