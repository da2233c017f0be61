/*
 * Protobuf-net data for a treasure hunt: a ProtoData record with requirements, progress and
 * completion expressions, an experiment variant, and arrays of search tools and animations. Each
 * tool ties an inventory item to a search time, an optional time expression and a loot table. Each
 * animation names a prefab, a parent, an attach point, a priority and a multi-group.
 */
using ProtoBuf;

[ProtoContract()]
public class ProtoTreasureHuntTool
{
    [ProtoMember(1, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoInventoryItem))]
    public string tool;
    
    /// <summary>
    /// Required, alongside the optional searchTimeExpression, so protobuf-net always writes a fixed
    /// integer time.
    /// </summary>
    [ProtoMember(2, IsRequired = true)]
    public int searchTime { get; set; }

    [ProtoMember(3, IsRequired = true)]
    [ProtoIdReferenceValidator(typeof(ProtoLootTable))]
    public string lootTableId { get; set; }

    [ProtoMember(4, IsRequired = false)]
    public ProtoExpression searchTimeExpression { get; set; }
}

[ProtoContract]
public class ProtoTreasureHuntAnim
{
    [ProtoMember(1, IsRequired = false)]
    public string id;

    [ProtoMember(2, IsRequired = true)]
    public string prefabPath { get; set; }

    [ProtoMember(3, IsRequired = true)]
    public string parent { get; set; }

    [ProtoMember(4, IsRequired = true)]
    public string attachPoint { get; set; }

    [ProtoMember(5, IsRequired = true)]
    public int priority { get; set; }

    [ProtoMember(6, IsRequired = false)]
    public string multiGroup { get; set; }
}

[ProtoContract()]
[ProtoDerivedFromData(245, typeof(ProtoData))]
public class ProtoTreasureHunt:ProtoData
{
    [ProtoMember(2, IsRequired = false)]
    public ProtoExpression requirements;

    [ProtoMember(3, IsRequired = false)]
    public int experimentVariant;

    [ProtoMember(4, IsRequired = false)]
    public ProtoExpression progressExpression { get; set; }

    [ProtoMember(5, IsRequired = false)]
    public ProtoExpression completeExpression { get; set; }

    [ProtoMember(6, IsRequired = false)]
    public ProtoTreasureHuntTool[] searchTools;

    [ProtoMember(7, IsRequired = false)]
    public ProtoTreasureHuntAnim[] searchAnims;

    #region Constructors
    /// <summary>
    /// Starts both arrays empty, so a hunt with no tools or animations iterates zero elements
    /// instead of hitting null.
    /// </summary>
    public ProtoTreasureHunt()
    {
        searchTools = new ProtoTreasureHuntTool[0];
        searchAnims = new ProtoTreasureHuntAnim[0];
    }
    #endregion
}
