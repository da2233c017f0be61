/*
 * Describes a set of loot table changes: fixed, random and hero drop lists plus a table name,
 * checked by ProtoLootTableValidator.
 */
using System.Runtime.Serialization.Formatters;
using ProtoBuf;


[ProtoContract]
[ProtoDerivedFromData(236, typeof(ProtoData))]
[ProtoLootTableValidator]
public class ProtoLootTableChanges : ProtoData
{
    /// <summary>
    /// Starts all three drop lists as empty arrays, so code reading a freshly built instance can
    /// iterate over them without null checks.
    /// </summary>
    public ProtoLootTableChanges()
    {
        fixedDrops = new ProtoFixedLootInfo[0];
        randomDrops = new ProtoRandomLootInfo[0];
        heroDrops = new ProtoHeroLootInfo[0];
    }

    [ProtoMember(2, IsRequired = false)]
    public ProtoFixedLootInfo[] fixedDrops;

    [ProtoMember(3, IsRequired = false)]
    public ProtoRandomLootInfo[] randomDrops;

    [ProtoMember(4, IsRequired = false)]
    public ProtoHeroLootInfo[] heroDrops;

    [ProtoMember(5, IsRequired = false)]
    public string tableName;
}
