using ProtoBuf;

/// <summary>
/// One visit of a login series: the day it falls on in its series and the reward it gives, the
/// twin of the daily login bonus's visit.
/// </summary>
[ProtoContract]
[ProtoDerivedFromData(282, typeof(ProtoData))]
public class ProtoLoginSeriesReward_Date : ProtoData
{
	[ProtoMember(2, IsRequired = true)]
	public int day;

	[ProtoMember(3, IsRequired = true)]
	[ProtoIdReferenceValidator(typeof(ProtoLoginSeriesReward_Series), true)]
	public string seriesId;

	[ProtoMember(4, IsRequired = false)]
	public string rewardId;

	[ProtoMember(5, IsRequired = false)]
	public int baseRewardCount;
}
