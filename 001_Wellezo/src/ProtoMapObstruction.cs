/*
 * Obstruction record pairing a list of int coordinate keys with a list of terrain types, both
 * marked required.
 */
using ProtoBuf;
using System.Collections.Generic;

[ProtoContract]
public class ProtoMapObstruction : ProtoData
{
	[ProtoMember(2, IsRequired=true)]
	public List<int> coordinateKeys { get; set; }

	[ProtoMember(3, IsRequired=true)]
	public List<SVObstructionManager.TerrainType> terrainData { get; set; }
}
