/*
 * Protobuf-net ProtoData record holding a single hero string property.
 */
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(244, typeof(ProtoData))]
public class ProtoSeaSector : ProtoData
{
	[ProtoMember(2, IsRequired = false)] public string hero { get;  set; }
}
