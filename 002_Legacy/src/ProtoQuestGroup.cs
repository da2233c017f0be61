/*
 * Serialized description of a quest reward group, found through ProtoQuest's lookups.
 */
using ProtoBuf;

[ProtoContract]
public class ProtoQuestGroup
{
	[ProtoMember(1, IsRequired = false)]
	public string id;

	[ProtoMember(2, IsRequired = false)]
	public ProtoExpression requirements;

	[ProtoMember(3, IsRequired = false)]
	[IconReferenceValidator]
	public string icon;

	[ProtoMember(4, IsRequired = false)]
	[StringReferenceValidator("Dialogs", 0, true)]
	public string locKey;

	/// <summary>
	/// GetRewardGroupByShortKey matches on this value.
	/// </summary>
	[ProtoMember(5, IsRequired = false)]
	public string shortKey;

	[ProtoMember(6, IsRequired = false)]
	public ProtoExpression visibleExpression;
}
