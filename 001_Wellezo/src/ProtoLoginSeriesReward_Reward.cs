/*
 * Login series reward, either a boost or an item, with keys for normal and active title and
 * description text, a bonus key, and an optional duration and IAP id.
 */
using System;
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(281, typeof(ProtoData))]
public class ProtoLoginSeriesReward_Reward : ProtoData
{
	/// <summary>
	/// duration starts at -1, so it stays -1 when the serialized data carries no value for tag 7.
	/// </summary>
	public ProtoLoginSeriesReward_Reward() : base()
	{
		this.duration = -1;
	}
	
	public enum Type
	{
		BOOST,
		ITEM
	}
	
	[ProtoMember(2, IsRequired = true)]
	public ProtoLoginSeriesReward_Reward.Type type;
	
	[ProtoMember(3, IsRequired = true)]
	[ProtoIdReferenceValidator(typeof(ProtoData), true)]
	public string rewardId;
	
	[ProtoMember(4, IsRequired = true)]
	public int count;
	
	[ProtoMember(5, IsRequired = true)]
	public string titleKey;
	
	[ProtoMember(6, IsRequired = true)]
	public string descriptionKey;
	
	[ProtoMember(7, IsRequired = false)]
	public int duration;

	[ProtoMember(8, IsRequired = false)]
	public string iapId;

	[ProtoMember(9, IsRequired = true)]
	public string titleActiveKey;
	
	[ProtoMember(10, IsRequired = true)]
	public string descriptionActiveKey;

	[ProtoMember(11, IsRequired = true)]
	public string bonusKey;
}
