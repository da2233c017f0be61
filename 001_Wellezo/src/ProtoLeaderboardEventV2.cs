/*
 * Protobuf-net data for a leaderboard event that extends ProtoEventV2 with leaderboard stages, an
 * event points item, embedded leaderboard definitions, leader thresholds and rewards, and
 * level-bounded group buckets. ProtoLeaderboardStage and ProtoLeaderboardGroupBuckets are the
 * supporting contracts.
 */
using ProtoBuf;
using UnityEngine.Serialization;

[ProtoContract()]
[ProtoDerivedFromData(240, typeof(ProtoEventV2))]
[ProtoLeaderboardEventV2Validator]
public class ProtoLeaderboardEventV2 : ProtoEventV2, IProtoLeaderboardStageGroup
{
    /// <summary>
    /// This class's own tags start at 1000; keep any new tag unique within it.
    /// </summary>
    [ProtoMember(1000, IsRequired = false)] 
    public ProtoLeaderboardStage[] leaderboardStages { get; set; }
    
    [ProtoMember(1002, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoInventoryItem), isListOnly: true)]
    [ProtoTooltipDescription("Reference to the Event Points INventory Item")]
    public string eventPointsItemId;
    
    /// <summary>
    /// Each element is a full ProtoLeaderboard record embedded in this event.
    /// </summary>
    [ProtoMember(1003, IsRequired = false)]
    public ProtoLeaderboard[] leaderboards;
    
    [ProtoMember(1004, IsRequired = false)]
    public Protoleaderthreshold[] leaderThreshold;
    
    [ProtoMember(1005, IsRequired =false)]
    public ProtoleaderRewards[] leaderRewards;

    [ProtoMember(1006, IsRequired=false)]
    [ProtoClassArrayReferenceValidator(typeof(ProtoLeaderboardGroupBuckets))]
    public ProtoLeaderboardGroupBuckets[] groupBuckets;
}

[ProtoContract()]
public class ProtoLeaderboardStage
{
    [ProtoMember(2, IsRequired = false)] 
    public string leaderboardId;

    [ProtoMember(3, IsRequired = false)] 
    public string introFTUEQuestId;
}

[ProtoContract()]
public class ProtoLeaderboardGroupBuckets
{
	[ProtoMember(2, IsRequired = false)] public int levelMin;
	[ProtoMember(3, IsRequired =false)] public int levelMax;
	/// <summary>
	/// Both arrays are preallocated, with 8 and 50 zeros, until something else assigns them.
	/// </summary>
	[ProtoMember(4, IsRequired =false)] public float[] BucketArray = new float[8]; 
	[ProtoMember(5, IsRequired =false)] public float[] BucketArray1 = new float[50];

}
