/*
 * Serialized quest reward of an item and an amount, optionally tagged with a group id that
 * ProtoQuest's group lookups match.
 */
using ProtoBuf;

[ProtoContract]
public class ProtoQuestReward
{
	[ProtoMember(1, IsRequired = false)]
	[ProtoIdReferenceValidator(typeof(ProtoInventoryItem), false, typeof(IProtoMarketItem))]
	public string item;

	[ProtoMember(2, IsRequired = false)]
	public int amount;

	[ProtoMember(4, IsRequired = false)]
	public string groupId;

	[ProtoMember(5, IsRequired = false)]
	public string lootTable;

	[ProtoMember(6, IsRequired = false)]
	public bool ignoreStorageLimit;

	/// <summary>
	/// protobuf-net needs this parameterless constructor to create instances while loading, because
	/// the two-argument constructor below exists.
	/// </summary>
	public ProtoQuestReward()
	{
	}

	public ProtoQuestReward(string item, int amount)
	{
		this.item = item;
		this.amount = amount;
	}
}
