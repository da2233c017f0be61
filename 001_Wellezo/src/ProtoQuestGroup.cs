/*
 * Quest group contract that is not a ProtoData subtype, so it declares its own id at field 1; icon
 * and locKey carry reference validators.
 */
using ProtoBuf;

[ProtoContract]
public class ProtoQuestGroup
{
	[ProtoMember(1, IsRequired=false)]
	public string id;

	[ProtoMember(2, IsRequired=false)]
	public ProtoExpression requirements;

	[ProtoMember(3, IsRequired=false), IconReferenceValidator]
	public string icon;

	[ProtoMember(4, IsRequired=false), StringReferenceValidator("Dialogs", 0, true)]
	public string locKey;

	[ProtoMember(5, IsRequired=false)]
	public string shortKey;

	[ProtoMember(6, IsRequired=false)]
	public ProtoExpression visibleExpression;
}
