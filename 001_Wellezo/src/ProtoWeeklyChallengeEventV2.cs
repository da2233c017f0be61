/*
 * Weekly challenge event records. ProtoWeeklyChallengeEventV2 extends ProtoEventV2 (derived id
 * 258) with challenge and cooldown durations, a points item, slots per tier, thresholds, reward
 * tiers, an icon and tournament configs, all numbered from 1000. Thresholds and reward tiers can
 * each carry an experiment name and an int variant list, and each tournament pairs ProtoRewardReel
 * arrays with faux and real leaderboard ids.
 */
using UnityEngine;
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(258, typeof(ProtoEventV2))]
public class ProtoWeeklyChallengeEventV2 : ProtoEventV2 {
    public ProtoWeeklyChallengeEventV2() {
    }

    [ProtoMember(1000, IsRequired = false)]
    public long challengeTimeSeconds { get; set; }

    [ProtoMember(1001, IsRequired = false)]
    public long coolDownTimeSeconds { get; set; }

    /// <summary>
    /// Must name a ProtoInventoryItem record, per its reference validator.
    /// </summary>
    [ProtoMember(1002, IsRequired = false)]
    [ProtoIdReferenceValidator( typeof( ProtoInventoryItem ), true )]
    public string eventPointsItemId;

    [ProtoMember(1003, IsRequired = false)]
    public int numSlotsPerTier;

    [ProtoMember(1004, IsRequired = false)]
    public ProtoWeeklyChallengeEventV2Threshold[] thresholds;

    [ProtoMember(1005, IsRequired = false)]
    public ProtoWeeklyChallengeRewardTier[] rewardTiers;

    [ProtoMember(1006, IsRequired = false)]
    public string challengeIcon;

    [ProtoMember( 1007, IsRequired = false )]
    public ProtoWeeklyChallengeTournament[] tournamentConfigs;
}

[ProtoContract]
public class ProtoWeeklyChallengeEventV2Threshold {
    /// <summary>
    /// Every member through madMultipliers is required. The level bounds at tags 7 and 8 are
    /// validated as non-negative, while the experiment name and variants are optional.
    /// </summary>
    [ProtoMember( 3, IsRequired = true )]
    public ProtoExpression tierBaseValue;
    [ProtoMember( 4, IsRequired = true )]
    public float[] tierMultipliers;
    [ProtoMember( 5, IsRequired = true )]
    public float prevProgressPercentSubtract;
    [ProtoMember( 6, IsRequired = true )]
    public float prevProgressPercentMultiplier;
    [ProtoValidateNonNegativeInt32]
    [ProtoMember( 7, IsRequired = true )]
    public int LvlPctAdd_MinLvl;
    [ProtoValidateNonNegativeInt32]
    [ProtoMember( 8, IsRequired = true )]
    public int LvlPctAdd_MaxLvl;
    [ProtoMember( 9, IsRequired = true )]
    public float LvlPctAdd_MinPct;
    [ProtoMember( 10, IsRequired = true )]
    public float LvlPctAdd_MaxPct;
    [ProtoMember( 11, IsRequired = true )]
    public float[] madMultipliers;
    [ProtoMember(12, IsRequired = false)]
    public string experimentName;

    [ProtoMember(13, IsRequired = false)]
    public int[] variants;
}

[ProtoContract]
public class ProtoWeeklyChallengeTournament {
    /// <summary>
    /// Links a tournament id to its reward reels and to a faux leaderboard and a real leaderboard
    /// by id. These ids carry no reference validators.
    /// </summary>
    [ProtoMember(1, IsRequired = true)]
    public string id;
    [ProtoMember( 2, IsRequired = true )]
    public ProtoRewardReel[] tournamentBuffReels;
    [ProtoMember( 3, IsRequired = true )]
    public string fauxLeaderboardId;
    [ProtoMember( 4, IsRequired = true )]
    public string realLeaderboardId;
}

[ProtoContract]
public class ProtoWeeklyChallengeRewardTier {
    /// <summary>
    /// tierIdx is validated as non-negative. Unlike the threshold's members, every member here is
    /// optional.
    /// </summary>
    [ProtoValidateNonNegativeInt32]
    [ProtoMember(2, IsRequired = false)]
    public int tierIdx;
    [ProtoMember(3, IsRequired = false)]
    public string lootTableId;
    [ProtoMember(4, IsRequired = false)]
    public string experimentName;
    [ProtoMember(5, IsRequired = false)]
    public int[] variants;
}
