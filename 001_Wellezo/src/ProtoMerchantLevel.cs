/*
 * Describes one merchant level: owning merchant id, level number, a completed-order count, and
 * reward and pin item ids that are validated as ProtoInventoryItem references. Tags 4 to 6 are
 * public fields, which serialize just like the properties.
 */
using ProtoBuf;

[ProtoContract]
public class ProtoMerchantLevel
{
	public ProtoMerchantLevel ()
	{
	}
	
	[ProtoMember(1, IsRequired = false)]
	public string merchantId { get; set; }
	
	[ProtoMember(2, IsRequired = false)]
	public int merchantLevel { get; set; }

	[ProtoMember(3, IsRequired = false)]
	public int totalOrdersCompleted { get; set; }

	[ProtoMember(4, IsRequired = false)]
	[ProtoIdReferenceValidator(typeof(ProtoInventoryItem))]
	public string rewardItem;

	[ProtoMember(5, IsRequired = false)]
	public int rewardAmount;

	[ProtoMember(6, IsRequired = false)]
	[ProtoIdReferenceValidator(typeof(ProtoInventoryItem))]
	public string powerPinItem;
}
