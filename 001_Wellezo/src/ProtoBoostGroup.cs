/*
 * Protobuf-net data record derived from ProtoData that carries a single integer limit.
 */
using ProtoBuf;

[ProtoContract()]
[ProtoDerivedFromData(243, typeof(ProtoData))]
public class ProtoBoostGroup : ProtoData
{
    [ProtoMember(2, IsRequired = false)] public int limit;
}
