/*
 * Weighted item source for an orderboard. Item is checked as a ProtoInventoryItem id, and four
 * expressions give its pick weight and its quantities.
 */
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(294, typeof(ProtoData))]
public class ProtoCtmItemSource : ProtoData
{
	[ProtoMember(2, IsRequired = true)]
	[ProtoIdReferenceValidator(typeof(ProtoInventoryItem), true)]
	public string Item;	
		
	[ProtoMember(3, IsRequired = true)]
	[ProtoExpressionValidator]
	public ProtoExpression chooseWeightExpression;

	/// <summary>
	/// The names start with an underscore because a C# identifier cannot begin with a digit.
	/// </summary>
	[ProtoMember(4, IsRequired = true)]
	[ProtoExpressionValidator]
	public ProtoExpression _5MovesQtyExpression;

	[ProtoMember(5, IsRequired = true)]
	[ProtoExpressionValidator]
	public ProtoExpression _3MovesQtyExpression;

	[ProtoMember(6, IsRequired = true)]
	[ProtoExpressionValidator]
	public ProtoExpression _2MovesQtyExpression;
}
