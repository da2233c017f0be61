/*
 * Plain protobuf-net contract for one Connect4 event phase, holding ids, a milestone points
 * expression and an image name; unlike the set records it is not a ProtoData subclass.
 */
using ProtoBuf;

[ProtoContract()]
public class ProtoConnect4EventV2Phase
{
    [ProtoMember(2, IsRequired = false)] public string phaseId;
    [ProtoMember(3, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoLootTable), isListOnly: true)]
    public string rewardsLootTableId;
    
    [ProtoMember(4, IsRequired = false)] public string phaseQuestId;
    [ProtoMember(5, IsRequired = false)] public ProtoExpression mileStonePoints;
    [ProtoMember(6, IsRequired = false)] public string MilestoneImage;
}
