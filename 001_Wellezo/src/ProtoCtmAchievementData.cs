/*
 * One event achievement: an id, a task type, a loot reward id, and a quantity expression checked
 * by ProtoExpressionValidator.
 */
using ProtoBuf; 

[ProtoContract]
[ProtoDerivedFromData(296, typeof(ProtoData))]
public class ProtoCtmAchievementData : ProtoData
{
	[ProtoMember(2, IsRequired = true)]
	public string AchieveId;
	
	[ProtoMember(3, IsRequired = true)]
	[ProtoExpressionValidator]
	public ProtoExpression QuantityExpression;
	
	[ProtoMember(4, IsRequired = true)]
	public string TypeOfTask;

	[ProtoMember(5, IsRequired = true)]
	public string LootIdRew;
}
