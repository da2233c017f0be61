/*
 * Orderboard with two optional arrays of item sources: a normal set and a scripted set.
 */
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(293, typeof(ProtoData))]
public class ProtoCtmOrderboard : ProtoData
{
	[ProtoMember(2, IsRequired = false)]
	public ProtoCtmItemSource[] ItemSources { get; set; }

	[ProtoMember(3, IsRequired = false)]
	public ProtoCtmItemSource[] ScriptedItemSources { get; set; }
}
