/*
 * Describes a land-expansion plot: unlock level and coins, a loot table to roll, an item and
 * amount to build it, display text and icon overrides, and amounts of rare, uncommon and common
 * parts. GetCostRequirements builds the unlock cost in one of two ways. When dc_plotContains
 * mentions CritterHabitat, it reads a critter habitat record whose id is hero. Otherwise it pairs
 * three settings' string values with this plot's three part amounts. x, y and position carry no
 * ProtoMember attribute, so serialized data never fills them.
 */
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;
using System.Linq;
using Session;

[ProtoContract]
[ProtoDerivedFromData((int)ProtoData.Type.ProtoLandExpansion, typeof(ProtoData))]
[ProtoLandExpansionValidator]
public class ProtoLandExpansion : ProtoData
{
    [ProtoMember(3, IsRequired = false)]
    public string hero { get; set; }

    [ProtoMember(8, IsRequired = false)]
    public int unlockLevel { get; set; } // level required to unlock.

    [ProtoMember(10, IsRequired = false)]
    public int unlockCoins { get; set; } // coins required to unlock.

    // A loot table to roll after unlocking / building.
    [ProtoMember(12, IsRequired = true)]
    public string lootTableId { get; set; }

    [ProtoMember(13, IsRequired = false)]
    public string buildItem { get; set; } // what item needs to be placed on the plot to get the reward.

    [ProtoMember(14, IsRequired = false)]
    public int buildAmount { get; set; } // how much of buildItem is needed to build this plot.

    [ProtoMember(16, IsRequired = false)]
    public string dc_plotContains { get; set; }

    [ProtoMember(17, IsRequired = false)]
    public int minUnlockLevelBuyThrough { get; set; }

    [ProtoMember(18, IsRequired = false)]
    public string customPurchaseText { get; set; }

    [ProtoMember(19, IsRequired = false)]
    public string customErrorText { get; set; }

    [ProtoMember(20, IsRequired = false)]
    public string customIcon { get; set; }

    [ProtoMember(21, IsRequired = false)]
    public bool waterExpansion { get; set; }

    [ProtoMember(22, IsRequired = false)]
    public string debrisPrefab { get; set; }

    [ProtoMember(23, IsRequired = false)]
    public int aSymPartRareAmount { get; set; }

    [ProtoMember(24, IsRequired = false)]
    public int aSymPartUncommonAmount { get; set; }

    [ProtoMember(25, IsRequired = false)]
    public int aSymPartCommonAmount { get; set; }

    [ProtoMember(26, IsRequired = false)]
    public bool enforceAdjacency { get; set; }

    /// <summary>
    /// These are plain fields, so they keep these defaults after deserialization until something
    /// assigns them.
    /// </summary>
    public int x = 0;
    public int y = 0;
    public Vector3 position = new Vector3();

    /// <summary>
    /// Only the part-cost path of GetCostRequirements writes this field. Each call on that path
    /// replaces it with a new array, so an array returned earlier is not touched by later calls.
    /// </summary>
    private KeyValuePair<string, int>[] _costRequirements = null;

    public KeyValuePair<string, int>[] GetCostRequirements()
    {
        // This is a substring match, so any value containing CritterHabitat takes the habitat
        // path. A null dc_plotContains goes to the part-cost path.
        if (dc_plotContains != null && dc_plotContains.Contains("CritterHabitat"))
        {
            ProtoCritterHabitat critterHabitat = SVProtoDatabase.GetDataByTypeAndId<ProtoCritterHabitat>(hero);
            // Here hero serves as the habitat record's id. ToArray copies the habitat's costs, so
            // changing the returned array leaves the habitat record unchanged.
            return critterHabitat.expansionCosts.ToArray();
        }
        else
        {
            // The result always has three entries, in rare, uncommon, common order, including
            // entries whose amount is zero. For example, amounts 0, 0 and 5 give (rare item, 0),
            // (uncommon item, 0), (common item, 5).
            _costRequirements = new KeyValuePair<string, int>[3];
            ProtoSetting costSettingRare = SVProtoDatabase.GetSetting("AsymPartRare_exp_setting");
            ProtoSetting costSettingUncommon = SVProtoDatabase.GetSetting("AsymPartUncommon_exp_setting");
            ProtoSetting costSettingCommon = SVProtoDatabase.GetSetting("AsymPartCommon_exp_setting");
            _costRequirements[0] = new KeyValuePair<string, int>(costSettingRare.stringValue, aSymPartRareAmount);
            _costRequirements[1] = new KeyValuePair<string, int>(costSettingUncommon.stringValue, aSymPartUncommonAmount);
            _costRequirements[2] = new KeyValuePair<string, int>(costSettingCommon.stringValue, aSymPartCommonAmount);
            return _costRequirements;
        }
    }

    public bool HasCostRequirements()
    {
        // True when any of the three part amounts is positive, so a plot that needs only common
        // parts, for example 0, 0 and 5, has cost requirements.
        return aSymPartRareAmount > 0 || aSymPartUncommonAmount > 0 || aSymPartCommonAmount > 0;
    }
}
