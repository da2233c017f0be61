/*
 * Per-level tuning record with int and float values in fields 2 through 8.
 */
using ProtoBuf;

[ProtoContract]
public class ProtoLevel : ProtoData
{
	[ProtoMember(2, IsRequired=false)]
	public int level { get; set; }

	[ProtoMember(3, IsRequired=false)]
	public int xpRequirement { get; set; }

	[ProtoMember(4, IsRequired=false)]
	public int desiredMins { get; set; }

	[ProtoMember(5, IsRequired=false)]
	public float coinsPerCrown { get; set; }

	/// <summary>
	/// No member uses field 6; reusing that number could misread older serialized data.
	/// </summary>
	[ProtoMember(7, IsRequired=false)]
	public int crateSize { get; set; }

	[ProtoMember(8, IsRequired=false)]
	public int boostCoinPriceMultiplier { get; set; }
}
