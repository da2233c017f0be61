/*
 * Login series definition that repeats the daily series contract under the same tags 2 to 10. It
 * adds optional members for skipping the final reward, a reward amount, and a quest reward
 * description key and item.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(283, typeof(ProtoData))]
public class ProtoLoginSeriesReward_Series : ProtoData
{
	
	[ProtoMember(2, IsRequired = true)]
	[ProtoIdReferenceValidator(typeof(ProtoData), true)]
	public string rewardId;
	
	[ProtoMember(3, IsRequired = true)]
	public string titleKey;
	
	[ProtoMember(4, IsRequired = true)]
	public string rewardPossibleDescriptionKey;
	
	[ProtoMember(5, IsRequired = true)]
	public string rewardImpossibleDescriptionKey;
	
	[ProtoMember(6, IsRequired = true)]
	public string rewardImpossibleLastDateDescriptionKey;

	[ProtoMember(7, IsRequired = true)]
	public string cleanupTitleKey;
	
	[ProtoMember(8, IsRequired = true)]
	public string cleanupBonusDescriptionKey;
	
	[ProtoMember(9, IsRequired = true)]
	public string cleanupNoBonusDescriptionKey;

	[ProtoMember(10, IsRequired = true)]
	public ProtoExpression requirementsExpression;

	/// <summary>
	/// Runtime list of ProtoLoginSeriesReward_Date entries. It has no ProtoMember tag, so it is not
	/// serialized, and the tags continue at 11 after it.
	/// </summary>
	public List<ProtoLoginSeriesReward_Date> Dates;

	[ProtoMember(11, IsRequired = false)]
	public bool skipFinalReward;

	[ProtoMember(12, IsRequired = false)]
	public int rewardAmount;

	[ProtoMember(13, IsRequired = false)]
	public string questRewardDescriptionKey;

	[ProtoMember(14, IsRequired = false)]
	public string questRewardItem;

}
