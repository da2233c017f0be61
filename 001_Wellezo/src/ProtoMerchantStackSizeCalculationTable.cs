/*
 * Holds one stack-size table entry keyed by merchant type and difficulty. Integer start sizes and
 * level thresholds sit beside float increments, and max is a separate integer, so code combining
 * these mixes int and float values. It declares no constructor of its own, so every member starts
 * at its type default.
 */
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(220, typeof(ProtoData))]
public class ProtoMerchantStackSizeCalculationTable : ProtoData
{
	[ProtoMember(2, IsRequired = false)]
	public int difficulty { get; set; }

	[ProtoMember(3, IsRequired = false)]
	public int startMinSize { get; set; }

	[ProtoMember(4, IsRequired = false)]
	public int levelToMaxInc { get; set; }

	[ProtoMember(5, IsRequired = false)]
	public int levelToMinInc { get; set; }

	[ProtoMember(6, IsRequired = false)]
	public float minSizeInc { get; set; }

	[ProtoMember(7, IsRequired = false)]
	public int startMaxSize { get; set; }

	[ProtoMember(8, IsRequired = false)]
	public float maxSizeInc { get; set; }

	[ProtoMember(9, IsRequired = false)]
	public string merchantType { get; set; }

	[ProtoMember(10, IsRequired = false)]
	public int max { get; set; }
}
