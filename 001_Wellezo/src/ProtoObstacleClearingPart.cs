/*
 * Describes one way to clear part of an obstacle: an item and amount as its cost, loot tables each
 * paired with a count, and two strings for showing rewards in the UI.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class ProtoObstacleClearingPart
{
    /// <summary>
    /// The private enum keeps the protobuf tags in one place. Changing a value changes the wire tag
    /// of its property.
    /// </summary>
    private enum Fields
    {
        COSTITEM = 1,
        COSTAMOUNT = 2,
        LOOTROLLS = 3,
        SHOW_REWARD_IN_UI_ITEM = 4,
        SHOW_REWARDS_TOOLTIP_PREFIX = 5
    };

    [ProtoMember((int)Fields.COSTITEM, IsRequired = false)]
    public string costItem { get; set; }

    [ProtoMember((int)Fields.COSTAMOUNT, IsRequired = false)]
    public int costAmount { get; set; }

    [ProtoMember((int)Fields.LOOTROLLS, IsRequired = false)]
    public KeyValuePair<string, int>[] multiRollLoottables { get; set; }

    [ProtoMember((int)Fields.SHOW_REWARD_IN_UI_ITEM, IsRequired = false)]
    public string showRewardInUiItem { get; set; }

    [ProtoMember((int)Fields.SHOW_REWARDS_TOOLTIP_PREFIX, IsRequired = false)]
    public string showRewardTooltipPrefix { get; set; }
}
