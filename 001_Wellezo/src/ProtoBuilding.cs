/*
 * Describes a building record in the proto database, serialized with protobuf-net. It holds a
 * prefab path checked by resource and mesh validators, an unlock level, an open expression, and
 * construction time, cash cost and loot table id under the multi-stage region.
 */
using ProtoBuf;
using Engine.Scripts.ProtoDB;

[ProtoContract]
[ProtoDerivedFromData((int)ProtoData.Type.ProtoBuilding, typeof(ProtoData))]
public class ProtoBuilding : ProtoData, IProtoPrefab, IProtoMultiStageBuilding, IProtoOpenClosed
{
    [ProtoMember(2, IsRequired = false)]
    [ResourcePathValidator(DataValidatorProblemSeverity.Error)]
    [PrefabMeshValidator(new[] { "FV2_Buildings", "FV2_Buildings2", "FV2_Buildings3" }, 180)]
    public string prefab { get; set; }

    [ProtoMember(8, IsRequired = false)]
    public int levelUnlock { get; set; }

    [ProtoMember(9, IsRequired = false)]
    public ProtoExpression openExpression { get; set; }

    #region Multi-stage

    /// <summary>
    /// The numbers 3, 4 and 6 are wire tags. They need not follow the order of declaration, but
    /// changing one stops data written under the old tag from being read into this property.
    /// </summary>
    [ProtoMember(3, IsRequired = false)]
    public int constructionTimeSeconds { get; set; }

    [ProtoMember(4, IsRequired = false)]
    public int constructionAccelerationCashCost { get; set; }

    [ProtoMember(6, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoLootTable), false)]
    public string constructionLoot { get; set; }

    #endregion
}
