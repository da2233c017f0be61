/*
 * Describes one item an order can ask for: its id and source type, plus expressions for selection
 * weight, repeat limit, quantity bounds and reward item and amount, a level below which it stays
 * hidden, and a timed-order eligibility flag. Each expression member carries a validator
 * attribute.
 */
using ProtoBuf;

[ProtoContract]
public class ProtoOrderItemSource
{
	public ProtoOrderItemSource ()
	{
	}
	
	[ProtoMember(1, IsRequired = false)]
	public string itemId { get; set; }
	
	[ProtoMember(2, IsRequired = false)]
	public OrderItemSourceType type { get; set; }

	/// <summary>
	/// Has no ProtoMember tag, so the serializer never writes or reads it; it stays 0 on every new
	/// instance until code assigns it.
	/// </summary>
	public int runtimeChooseWeight { get; set; }
	
	[ProtoMember(4, IsRequired = false)]
	[ProtoExpressionValidator]
	public ProtoExpression chooseWeight { get; set; }

	[ProtoMember(5, IsRequired = false)]
	[ProtoExpressionValidator]
	public ProtoExpression maxGlobalRepeats { get; set; }

	[ProtoMember(6, IsRequired = false)]
	public int hideUntilLevel { get; set; }
	
	[ProtoMember(7, IsRequired = false)]
	[ProtoExpressionValidator]
	public ProtoExpression minQuantityExpression { get; set; }
	
	[ProtoMember(8, IsRequired = false)]
	[ProtoExpressionValidator]
	public ProtoExpression maxQuantityExpression { get; set; }

	[ProtoMember(9, IsRequired = false)]
	[ProtoExpressionValidator]
	public ProtoExpression rewardItemExpression { get; set; }

	[ProtoMember(10, IsRequired = false)]
	[ProtoExpressionValidator]
	public ProtoExpression rewardAmountExpression { get; set; }

	[ProtoMember(11, IsRequired = false)]
	public bool isEligibleTimedOrderItem { get; set; }
}
