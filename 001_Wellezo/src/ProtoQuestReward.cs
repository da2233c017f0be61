/*
 * Quest reward contract: an item with a reference validator naming ProtoInventoryItem, an amount,
 * and optional group, loot table, storage and filter settings.
 */
using ProtoBuf;
using System;

[ProtoContract]
public class ProtoQuestReward
{
	[ProtoMember(1, IsRequired=false), ProtoIdReferenceValidator(typeof(ProtoInventoryItem), false, new Type[]
	{
		typeof(IProtoMarketItem)
	})]
	public string item;

	[ProtoMember(2, IsRequired=false)]
	public int amount;

	[ProtoMember(4, IsRequired=false)]
	public string groupId;

	[ProtoMember(5, IsRequired=false)]
	public string lootTable;

	[ProtoMember(6, IsRequired=false)]
	public bool ignoreStorageLimit;

	[ProtoMember(7, IsRequired=false)]
	public ProtoExpression filterExpression;

	public ProtoQuestReward()
	{
	}

	/// <summary>
	/// Sets only item and amount; the rest keep their defaults.
	/// </summary>
	public ProtoQuestReward(string item, int amount)
	{
		this.item = item;
		this.amount = amount;
	}
}
