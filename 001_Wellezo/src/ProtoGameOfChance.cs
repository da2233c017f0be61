/*
 * Protobuf-net ProtoData record that configures a game of chance: a weighted list of loot tables,
 * enable and visibility expressions, pick and purchase costs, a cost modifier, a reward count, a
 * reveal-all chance and two durations. PurchaseCost and PickCost are nested contracts that each
 * pair an item name with an amount. Each nested contract numbers its tags through a private Fields
 * enum.
 */
using ProtoBuf;
using System.Collections.Generic;

[ProtoContract()]
[ProtoDerivedFromData(249, typeof(ProtoData))]
public class ProtoGameOfChance: ProtoData
{
    /// <summary>
    /// Holds the id of a ProtoWeightedListOfProtoIds record, whose entries carry protoIds with
    /// weights.
    /// </summary>
    [ProtoMember(2, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoWeightedListOfProtoIds), isListOnly: true)]
    public string weightedListOfLootTables;
    
    [ProtoMember(3, IsRequired = false)]
    public ProtoExpression enabledExpression;
    
    [ProtoMember(4, IsRequired = false)] 
    public int initialPickCount;
    
    /// <summary>
    /// Declared with a range validator of 0 through 1.
    /// </summary>
    [ProtoMember(7, IsRequired = false)] 
    [FloatRangeValidator(0f, 1f)]
    public float chanceOfRevealAll;
    
    [ProtoMember(8, IsRequired = false)] 
    public bool canUseCredits;
    
    [ProtoMember(9, IsRequired = false)] 
    public string revealAllIcon;
    
    [ProtoContract]
    public class PurchaseCost
    {
        /// <summary>
        /// The enum values double as wire tags; LAST follows the final tag, so it is 3 here, and no
        /// member uses it.
        /// </summary>
        private enum Fields
        {
            PURCHASE_COST_ITEM_NAME = 1,
            PURCHASE_COST_ITEM_VALUE = 2,

            LAST
        }
        
        [ProtoMember((int)Fields.PURCHASE_COST_ITEM_NAME, IsRequired = true)] public string itemName;
        [ProtoMember((int)Fields.PURCHASE_COST_ITEM_VALUE, IsRequired = true)] public int itemAmount;
    }
    
    /// <summary>
    /// Starts as an empty array, so code reading a fresh instance sees zero pick costs instead of
    /// null.
    /// </summary>
    [ProtoMember(10, IsRequired = false)] public PickCost[] pickCosts = new PickCost[0];
    
    /// <summary>
    /// Unlike pickCosts, this list starts as null and stays null until it is assigned.
    /// </summary>
    [ProtoMember(11, IsRequired = false)] public List<PurchaseCost> purchaseCosts = null;
    
    [ProtoMember(12, IsRequired = false)]
    public ProtoExpression costModifierExpression;
    
    [ProtoMember(13, IsRequired = false)] public int numberOfRewards;
    
    [ProtoMember(14, IsRequired = false)]
    public long purchaseCostResetDuration;
    
    [ProtoMember(15, IsRequired = false)]
    public long freeGameCooldown;

    [ProtoMember(16, IsRequired = false)]
    public string gameName;
    
    [ProtoMember(17, IsRequired = false)]
    public ProtoExpression visibleExpression;

    [ProtoContract]
    public class PickCost
    {
        private enum Fields
        {
            PICK_COST_ITEM_NAME = 1,
            PICK_COST_ITEM_VALUE = 2,
            
            LAST
        }
        
        [ProtoMember((int)Fields.PICK_COST_ITEM_NAME, IsRequired = true)] public string itemName;
        [ProtoMember((int)Fields.PICK_COST_ITEM_VALUE, IsRequired = true)] public int itemAmount;
    }
}
