using ProtoBuf;

/// <summary>A reward an event phase grants on the way to its end (ProtoPhase.intermediateRewards).</summary>
[ProtoContract]
public class ProtoEventIntermediateReward
{
}
