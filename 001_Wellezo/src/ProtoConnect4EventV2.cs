/*
 * Extends ProtoEventV2 with Connect 4 event data: phases, offer sets, the points item, dialog
 * names, per-tier points and prize-box rewards, sub-rewards and a side quest line. Its field
 * numbers start at 1000 and so stay clear of the base class's 2–12 and 100–104.
 */
using ProtoBuf;
using PlatformUnityIL;



[ProtoContract]
[ProtoDerivedFromData(246, typeof(ProtoEventV2))]
[ProtoConnect4EventV2Validator]
public class ProtoConnect4EventV2 : ProtoEventV2
{
    [ProtoMember(1000, IsRequired = false)]
    public ProtoConnect4EventV2Phase[] phases;

    [ProtoMember(1001, IsRequired = false)]
    public string[] offerSets;

    [ProtoIdReferenceValidator(typeof(ProtoInventoryItem), true)]
    [ProtoMember(1002, IsRequired = false)]
    public string eventPointsItem;

    [ProtoMember(1003, IsRequired = false)]
    public string OrderBoardDialog;

    /// <summary>
    /// The 1x, 2x and 3x points expressions and the three prize-box strings after them form
    /// parallel tiers. These six are the only members in this class marked IsRequired = true.
    /// </summary>
    [ProtoMember(1004, IsRequired = true)]
    public ProtoExpression pointsReward1x;

    [ProtoMember(1005, IsRequired = true)]
    public ProtoExpression pointsReward2x;

    [ProtoMember(1006, IsRequired = true)]
    public ProtoExpression pointsReward3x;

    [ProtoMember(1007, IsRequired = true)]
    public string prizeBoxReward1x;

    [ProtoMember(1008, IsRequired = true)]
    public string prizeBoxReward2x;

    [ProtoMember(1009, IsRequired = true)]
    public string prizeBoxReward3x;

    [ProtoMember(1010, IsRequired = false)]
    public ProtoConnect4SubReward[] subRewards;

    [ProtoMember(1011, IsRequired = false)]
    public string sideQuestLine;

    [ProtoMember(1012, IsRequired = false)]
    public string CleanupDialogWithNoCoin;
}
