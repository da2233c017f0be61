/*
 * Describes one workshop level: a limit, upgrade cost pairs, and time and ingredient discounts. A
 * flag lets getUpdatedUpgradeCosts pass cost amounts through the themed content manager's
 * hard-cash override.
 */
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Engine.Scripts.ProtoDB;
using Session;

[ProtoContract]
[ProtoDerivedFromData((int)ProtoData.Type.ProtoWorkshopLevel, typeof(ProtoData))]
public class ProtoWorkshopLevel : ProtoData, IProtoHardCashOverride
{
    /* used by backend: 1 */

    [ProtoMember(2, IsRequired = false)]
    public int limit { get; set; }

    [ProtoMember(3, IsRequired = false)]
    [ProtoIdArrayReferenceValidator(typeof(ProtoInventoryItem), true)]
    public KeyValuePair<string, int>[] upgradeCosts { get; set; }

    [ProtoMember(4, IsRequired = false)]
    public float timeDiscount { get; set; }

    [ProtoMember(5, IsRequired = false)]
    public float ingredientDiscount { get; set; }

    [ProtoMember(6, IsRequired = false)]
    public bool overrideHardCashPrice { get; set; }
	
	public KeyValuePair<string, int>[] getUpdatedUpgradeCosts()
	{
		// When the flag is off or the parent theme variant is ORIGINAL, the stored array itself is
		// returned, not a copy.
		if ( !overrideHardCashPrice  || ThemedContentManager.getParentVariant() == ProtoParentTheme.ORIGINAL)
		{
			return upgradeCosts;
		}

		// On the override path a new array is built. Keys and order are kept, and only each amount
		// is replaced by the value getOverrideHardCashValue returns for it.
		List<KeyValuePair<string, int>> newCosts = new List<KeyValuePair<string, int>>();
		for ( int i = 0; i < upgradeCosts.Length; i++ )
		{
			newCosts.Add(new KeyValuePair<string, int>(upgradeCosts[i].Key, ThemedContentManager.getOverrideHardCashValue(upgradeCosts[i].Value)));
		}
		return newCosts.ToArray();
	}
}
