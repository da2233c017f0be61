/*
 * Protobuf-net contract naming a segment by id with an integer level range.
 */
using ProtoBuf;
using UnityEngine.Serialization;

[ProtoContract()]
public class ProtoConnect4Segments
{
	[ProtoMember(1, IsRequired = false)] public string id;
    [ProtoMember(2, IsRequired = false)] public int minLevel;
    [ProtoMember(3, IsRequired = false)] public int maxLevel;
}
