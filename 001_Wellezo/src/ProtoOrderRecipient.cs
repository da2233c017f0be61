/*
 * Describes a possible order recipient by id, icon, unlock expression and path index, all optional
 * tagged properties.
 */
using ProtoBuf;

[ProtoContract]
public class ProtoOrderRecipient
{
	public ProtoOrderRecipient ()
	{
	}

	[ProtoMember(1, IsRequired = false)]
	public string orderRecipientId { get; set; }

	[ProtoMember(2, IsRequired = false)]
	public string icon { get; set; }

	[ProtoMember(3, IsRequired = false)]
	public ProtoExpression unlockExpression { get; set; }

	[ProtoMember(4, IsRequired = false)]
	public int pathIndex { get; set; }
}
