using ProtoBuf;

/// <summary>A critter a habitat's feed attracts: its rarity, the habitat level it needs and its icon.</summary>
[ProtoContract]
[ProtoDerivedFromData(502, typeof(ProtoData))]
public class ProtoCritter : ProtoData
{
	public enum RARITY
	{
		COMMON,
		UNCOMMON,
		RARE
	}

	[ProtoMember(1, IsRequired = false)]
	public string icon;

	[ProtoMember(2, IsRequired = false)]
	public RARITY rarity;

	[ProtoMember(3, IsRequired = false)]
	public int habitatLevelRequired;

	[ProtoMember(4, IsRequired = false)]
	public string habitatId;
}
