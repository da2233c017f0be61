/*
 * Daily login series definition with a reward id, localization keys for the title, for possible
 * and impossible outcomes and for cleanup text, and a requirements expression. Every serialized
 * member is required.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(290, typeof(ProtoData))]
public class ProtoDailyLoginSeriesReward_Series : ProtoData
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
	/// This list has no ProtoMember tag, so protobuf-net never serializes it; it holds runtime
	/// ProtoDailyLoginSeriesReward_Date entries.
	/// </summary>
	public List<ProtoDailyLoginSeriesReward_Date> Dates;

}
