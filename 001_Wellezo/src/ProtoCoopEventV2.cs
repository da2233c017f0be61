/*
 * Extends ProtoEventV2 with co-op event data and implements IProtoCoopChallengeGroup. It carries a
 * challenge list, themes, a mega-reward win condition and loot table, an event point item, and
 * extra dialog names. The class's own fields use the 1000 and 1100 ranges.
 */
using ProtoBuf;
using PlatformUnityIL;


[ProtoContract]
[ProtoDerivedFromData(238, typeof(ProtoEventV2))]
public class ProtoCoopEventV2 : ProtoEventV2, IProtoCoopChallengeGroup
{
    public ProtoCoopEventV2()
    {
    }

    [ProtoMember(1000, IsRequired = false)]
    public ProtoCoopChallenge[] challenges { get; set; }

    [ProtoMember(1001, IsRequired = false)]
    public ProtoCoopChallengeTheme[] themes { get; set; }

    [ProtoMember(1002, IsRequired = false)]
    public ProtoExpression megaRewardWinCondition { get; set; }

    [ProtoMember(1003, IsRequired = false)]
    public string megaRewardLootTableId { get; set; }



    [ProtoMember(1004, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoInventoryItem), true)]
    public string eventPointItemId { get; set; }

    /// <summary>
    /// Despite the "Runtime" in its name, this has a ProtoMember, so it is written and read with
    /// the rest of the data.
    /// </summary>
    [ProtoMember(1005, IsRequired = false)]
    public string currentChallengeZRuntime { get; set; }



    /// <summary>
    /// These three overrides re-declare the base class's virtual dialog properties under the same
    /// tags, 100 to 102.
    /// </summary>
    [ProtoMember(100, IsRequired = false)]
    public override string GemDialog { get; set; }

    [ProtoMember(101, IsRequired = false)]
    public override string RewardDialog { get; set; }

    [ProtoMember(102, IsRequired = false)]
    public override string CleanupDialog { get; set; }



    [ProtoMember(1100, IsRequired = false)]
    public string ChallengeRewardDialog { get; set; }

    [ProtoMember(1101, IsRequired = false)]
    public string ChallengeLostDialog { get; set; }

    [ProtoMember(1102, IsRequired = false)]
    public string BoostDialog { get; set; }

    [ProtoMember(1103, IsRequired = false)]
    public string PrizeBoxDialog { get; set; }
}
