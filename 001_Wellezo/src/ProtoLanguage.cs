/*
 * Holds one optional byte-array payload, serialized as protobuf field 2.
 */
using ProtoBuf;
using UnityEngine;
[global::ProtoBuf.ProtoContract]
public class ProtoLanguage : ProtoData
{
	[global::ProtoBuf.ProtoMember(2, IsRequired = false)]
	public byte[] data
	{
		get;
		set;
	}

	public ProtoLanguage()
	{
	}
}
