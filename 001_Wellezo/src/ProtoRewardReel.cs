/*
 * Plain protobuf contract, not a ProtoData record, describing a reward reel. It holds a loot
 * table, spin and respin costs as an item id plus an amount, a free-spin item, and a teaser loot
 * table, count and first item; every member is required.
 */
using ProtoBuf;

[ProtoContract]
public class ProtoRewardReel {
    [ProtoMember(1, IsRequired = true)] public string lootTableId;
    [ProtoMember(2, IsRequired = true)] public string spinCostItem;
    [ProtoMember(3, IsRequired = true)] public int spinCostAmount;
    [ProtoMember(4, IsRequired = true)] public string respinCostItem;
    [ProtoMember(5, IsRequired = true)] public int respinCostAmount;
    [ProtoMember(6, IsRequired = true)] public string freeSpinItem;
    [ProtoMember(7, IsRequired = true)] public string teaserLootTableId;
    [ProtoMember(8, IsRequired = true)] public int minTeaserCount;
    [ProtoMember(9, IsRequired = true)] public string firstTeaserItemId;
}
