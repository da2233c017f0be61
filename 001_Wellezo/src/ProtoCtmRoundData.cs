/*
 * Timing for one event round. Every member is required, so protobuf-net writes each value even
 * when it is zero or false.
 */
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(295, typeof(ProtoData))]
public class ProtoCtmRoundData : ProtoData
{
	[ProtoMember(2, IsRequired = true)]
	public int RoundId;

	[ProtoMember(3, IsRequired = true)]
	public long CooloffStart;
	
	[ProtoMember(4, IsRequired = true)]
	public int RoundDuration;
	
	[ProtoMember(5, IsRequired = true)]
	public int CooloffDuration;

	[ProtoMember(6, IsRequired = true)]
	public bool IsFinalRound;

}
