/*
 * Maps a leaderboard and a tier index to a loot table id. Every member is optional.
 */
using UnityEngine;
using ProtoBuf;

/// Protoleader rewards
[ProtoContract]
[ProtoDerivedFromData(396, typeof(ProtoData))]
public class ProtoleaderRewards : ProtoData 
{ 
	[ProtoMember(2, IsRequired = false)]
	public string leaderboardId;
	
	[ProtoMember(3, IsRequired = false)]
	public int tierIdx;
	
	[ProtoMember(4, IsRequired = false)]
	public string lootTableId;
}
