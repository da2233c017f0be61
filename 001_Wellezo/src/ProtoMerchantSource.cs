/*
 * Describes one item source a merchant can draw from: integer chance and slot values, point bounds
 * and a multiplier, a jackpot flag and an optional requirement expression. Tags 1 to 5 are
 * properties and tags 6 to 11 are public fields; the serializer treats both kinds alike.
 */
using ProtoBuf;

[ProtoContract]
public class ProtoMerchantSource
{
	public ProtoMerchantSource ()
	{
	}
	
	[ProtoMember(1, IsRequired = false)]
	public string merchantId { get; set; }

	[ProtoMember(2, IsRequired = false)]
	public string itemId { get; set; }

	[ProtoMember(3, IsRequired = false)]
	public int chance { get; set; }

	[ProtoMember(4, IsRequired = false)]
	public int maxSlots { get; set; }

	[ProtoMember(5, IsRequired = false)]
	public int pikeSpecialChance { get; set; }

	[ProtoMember(6, IsRequired = false)]
	public int points;

	[ProtoMember(7, IsRequired = false)]
	public int minPoints;

	[ProtoMember(8, IsRequired = false)]
	public int pointMultiplier;

	[ProtoMember(9, IsRequired = false)]
	public int maxPoints;
	
	[ProtoMember(10, IsRequired = false)]
	public bool isJackpot;

	[ProtoMember(11, IsRequired = false)]
	public ProtoExpression customRequirement;
}
