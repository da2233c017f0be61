/*
 * Root message: a string-keyed map of ProtoData records, each kept as its subtype.
 */
using ProtoBuf;
using System.Collections.Generic;

[ProtoContract(Name="ProtoDatabase")]
public class ProtoDatabase
{
	[ProtoMember(1, IsRequired=false)]
	public Dictionary<string, ProtoData> datas;
}
