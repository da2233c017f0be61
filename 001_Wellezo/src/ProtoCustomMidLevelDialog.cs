/*
 * Serializable mid-level dialog data: an XP requirement, a custom title and up to three loot table
 * ids.
 */
using ProtoBuf;


[ProtoContract]
[ProtoDerivedFromData(233, typeof(ProtoData))]
public class ProtoCustomMidLevelDialog : ProtoData
{
	[ProtoMember(2, IsRequired = false)]
	public int xpRequirement { get; set; }

	[ProtoMember(3, IsRequired = false)]
	public string lootTableId { get; set; }

	[ProtoMember(4, IsRequired = false)]
	[StringReferenceValidator("Dialogs", 0, true)]
	public string customTitle { get; set; }

	[ProtoMember(5, IsRequired = false)]
	public string lootTableId2 { get; set; }

	[ProtoMember(6, IsRequired = false)]
	public string lootTableId3 { get; set; }
}
