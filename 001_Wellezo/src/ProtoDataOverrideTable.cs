/*
 * A data table that holds an array of ProtoDataOverride entries.
 */
using System.Collections.Concurrent;
using ProtoBuf;


[ProtoContract]
[ProtoDerivedFromData(229, typeof(ProtoData))]
[ProtoSkipOverrideCodeGenAttribute]
public class ProtoDataOverrideTable : ProtoData
{
	[ProtoMember(2, IsRequired = false)]
	public ProtoDataOverride[] Entries { get; set; }
}
