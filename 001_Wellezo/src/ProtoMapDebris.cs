/*
 * Debris record holding x and y coordinate arrays, both marked required.
 */
using ProtoBuf;

[ProtoContract]
public class ProtoMapDebris : ProtoData
{
	[ProtoMember(2, IsRequired=true)]
	public int[] xcoords { get; set; }

	[ProtoMember(3, IsRequired=true)]
	public int[] ycoords { get; set; }
}
