/*
 * Popup record: requirements and action expressions plus a retry flag.
 */
using ProtoBuf;

[ProtoContract]
public class ProtoMarketingPopup : ProtoData
{
	[ProtoMember(2, IsRequired=false)]
	public ProtoExpression requirements;

	[ProtoMember(3, IsRequired=false)]
	public bool retry;

	[ProtoMember(7, IsRequired=false)]
	public ProtoExpression action;
}
