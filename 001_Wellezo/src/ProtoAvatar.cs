/*
 * Serializable avatar entry with a currency name, an amount, an icon checked by
 * IconReferenceValidator, and an unlock expression.
 */
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(279, typeof(ProtoData))]
public class ProtoAvatar : ProtoData
{
	[ProtoMember(2, IsRequired = false)]
	public string currency { get; set; }
	
	[ProtoMember(3, IsRequired = false)]
	public int amount { get; set; }
	
	[ProtoMember(4, IsRequired = false), IconReferenceValidator()]
	public string icon { get; set; }

	[ProtoMember(5, IsRequired = false)]
	public ProtoExpression unlockExpression;
}
