/*
 * Daily login series reward, either a boost or an item, with a required ProtoData id, a count, and
 * title and description keys.
 */
using System;
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(288, typeof(ProtoData))]
public class ProtoDailyLoginSeriesReward_Reward : ProtoData
{
	public enum Type
	{
		BOOST,
		ITEM
	}

	[ProtoMember(2, IsRequired = true)]
	public ProtoDailyLoginSeriesReward_Reward.Type type;
	
	[ProtoMember(3, IsRequired = true)]
	[ProtoIdReferenceValidator(typeof(ProtoData), true)]
	public string rewardId;
	
	[ProtoMember(4, IsRequired = true)]
	public int count;
	
	[ProtoMember(5, IsRequired = true)]
	public string titleKey;
	
	[ProtoMember(6, IsRequired = true)]
	public string descriptionKey;
}
