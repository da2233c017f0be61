/*
 * Protobuf-net data for Connect4 categories: a ProtoData record holding an array of category
 * items, each pairing an inventory item id with a weight, an amount expression and per-unit point,
 * coin and XP values.
 */
using ProtoBuf;

[ProtoContract()]
[ProtoDerivedFromData(297, typeof(ProtoData))]
public class ProtoConnect4CategorySet : ProtoData
{
    [ProtoMember(10, IsRequired = false)] public ProtoConnect4CategoryItem[] items;
}

[ProtoContract()]
public class ProtoConnect4CategoryItem
{
    [ProtoMember(1, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoConnect4CategorySet), isListOnly: true)]
    public string id;
    /// <summary>
    /// The reference validators check this value as a ProtoInventoryItem id, while id above is
    /// checked against ProtoConnect4CategorySet ids.
    /// </summary>
    [ProtoMember(2, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoInventoryItem), isListOnly: true)]
    public string item;
    [ProtoMember(3, IsRequired = false)] public int weight;
    [ProtoMember(4, IsRequired = false)] public ProtoExpression amountExp;
    [ProtoMember(5, IsRequired = false)] public int pointsUnit;
    [ProtoMember(6, IsRequired = false)] public int coinsUnit;
    [ProtoMember(7, IsRequired = false)] public int xpUnit;
}
