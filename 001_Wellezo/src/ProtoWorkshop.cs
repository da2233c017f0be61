/*
 * Describes a workshop market item: prefab, name and icon, a spawn name, open and starting-level
 * expressions, an info dialog, free slots, and multi-stage construction fields. It also holds
 * gameboard settings: unlock, visibility and destroy expressions, unlock costs and hero, and a
 * flag. SafeReferenceId returns copiesWorkshopId when it has text, otherwise this record's own id.
 */
using System.Collections.Generic;
using Engine.Utility;
using ProtoBuf;
using Engine.Scripts.ProtoDB;
using Session;

[ProtoContract]
[ProtoDerivedFromData((int)ProtoData.Type.ProtoWorkshop, typeof(ProtoMarketItem))]
[ProtoWorkshopValidator]
public class ProtoWorkshop : ProtoMarketItem, IProtoItem, IProtoPrefab, IProtoMultiStageBuilding, IProtoSpawner, IProtoOpenClosed, IProtoGameboardBuilding
{
    /* 1-14 used in backend */

    [ProtoMember(17, IsRequired = false)]
    [ResourcePathValidator(DataValidatorProblemSeverity.Error)]
    [PrefabMVBinderValidator]
    [PrefabMeshValidator(new[] { "FV2_Buildings", "FV2_Buildings2", "FV2_Buildings3" }, 250)]
    public string prefab { get; set; }

    [ProtoMember(18, IsRequired = false)]
    public string name { get; set; }

    [ProtoMember(19, IsRequired = false)]
    [IconReferenceValidator]
    public string icon { get; set; }

    [ProtoMember(60, IsRequired = false)]
    public string copiesWorkshopId { get; set; }   // If set, this workshop uses the specified workshop's config!

    [ProtoMember(31, IsRequired = false)]
    public string spawnName { get; set; }

    [ProtoMember(41, IsRequired = false)]
    public ProtoExpression openExpression { get; set; }

    [ProtoMember(46, IsRequired = false)]
    public ProtoExpression startingLevel { get; set; }
    
    [ProtoMember(47, IsRequired = false)]
    public string infoDialog { get; set; }

    [ProtoMember(48, IsRequired = false)]
    public int freeSlots { get; set; }

    #region Multi-stage

    [ProtoMember(21, IsRequired = false)]
    public int constructionTimeSeconds { get; set; }

    [ProtoMember(22, IsRequired = false)]
    public int constructionAccelerationCashCost { get; set; }

    [ProtoMember(30, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoLootTable), false)]
    public string constructionLoot { get; set; }

    #endregion

    [ProtoMember(51, IsRequired = false)]
    public ProtoExpression gameboardUnlockExpression { get; set; }

    [ProtoMember(52, IsRequired = false)]
    public ProtoExpression gameboardVisibleExpression { get; set; }

    [ProtoMember(53, IsRequired = false)]
    public ProtoExpression gameboardDestroyExpression { get; set; }

    /// <summary>
    /// Each pair is an item id key with an amount value, the same shape the validators check on
    /// other cost arrays here.
    /// </summary>
    [ProtoMember(54, IsRequired = false)]
    public KeyValuePair<string, int>[] gameboardUnlockCosts { get; set; }

    [ProtoMember(55, IsRequired = false)]
    public string gameboardUnlockHeroId { get; set; }

    [ProtoMember(56, IsRequired = false)]
    public bool isGameboardBuilding { get; set; }

    public string SafeReferenceId
    {
        get
        {
            // An empty copiesWorkshopId counts as unset and falls back to id. The redirect goes
            // only one step, so a copied workshop that itself copies another is not followed
            // further.
            if (copiesWorkshopId.IsNotNullOrEmpty())
            {
                return copiesWorkshopId;
            }

            return id;
        }
    }
}
