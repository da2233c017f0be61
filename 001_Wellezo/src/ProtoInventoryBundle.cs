/*
 * Bundle record mapping string keys to int values in field 2.
 */
using ProtoBuf;
using System.Collections.Generic;

[ProtoContract]
public class ProtoInventoryBundle : ProtoData
{
	[ProtoMember(2, IsRequired=false)]
	public Dictionary<string, int> items { get; set; }
}
