/*
 * Protobuf-net ProtoData record describing a prize box: dialog and box prefabs, loot or deck ids
 * with amounts, a group id, flags for saving, dialog timing and item consumption, an icon and a 3D
 * visual name.
 */
using ProtoBuf;

[ProtoContract()]
[ProtoPrizeBoxValidator]
[ProtoDerivedFromData(248, typeof(ProtoData))]
public class ProtoPrizeBox : ProtoData
{
    [ProtoMember(2, IsRequired = false)] public string prizeBoxDialogPrefab;
    /// <summary>
    /// The ids and the amounts are separate arrays, and this class does not enforce equal lengths.
    /// </summary>
    [ProtoMember(3, IsRequired = false)] public string[] lootOrDeckIds;
    [ProtoMember(4, IsRequired = false)] public string prizeBoxPrefab;
    [ProtoMember(5, IsRequired = false)] public string groupId;
    [ProtoMember(6, IsRequired = false)] public int[] lootOrDeckAmounts;
	[ProtoMember(7, IsRequired = false)] public string statKingdom;
    [ProtoMember(8, IsRequired = false)] public bool ignoreBlobSave;
    [ProtoMember(9, IsRequired = false)] public bool showDialogImmediately;
    [ProtoMember(10, IsRequired = false)] [IconReferenceValidator] public string icon;
    [ProtoMember(11, IsRequired = false)] public string visual3D { set; get; }
    [ProtoMember(12, IsRequired = false)] public bool consumeItem { set; get; }
}
