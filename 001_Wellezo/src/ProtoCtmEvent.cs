/*
 * Event definition that ties required orderboard and event ids to an optional nested orderboard,
 * its rounds and its achievements, built from the Ctm contracts.
 */
using ProtoBuf; 

[ProtoContract]
[ProtoDerivedFromData(292, typeof(ProtoData))]
public class ProtoCtmEvent : ProtoData
{
	[ProtoMember(2, IsRequired = true)]
	public string OrderboardId;

	[ProtoMember(3, IsRequired = true)]
	public string EventId;

	[ProtoMember(4, IsRequired = false)]
	public ProtoCtmOrderboard Orderboard { get; set; }

	[ProtoMember(6, IsRequired = false)]
	public ProtoCtmRoundData[] Rounds { get; set; }

	[ProtoMember(7, IsRequired=false)]
	public ProtoCtmAchievementData[] Achievements {get; set;}
}
