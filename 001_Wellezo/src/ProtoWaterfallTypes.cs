/*
 * Protobuf data records for waterfall content: a limited-time activity with milestones, a
 * mini-game with selectable templates, daily quests and tuning expressions. Each class derives
 * from ProtoData, registers a distinct number with ProtoDerivedFromData, and numbers its own
 * members from 2 upward. Only ProtoWaterfallLTA has logic: it evaluates its start and end
 * timestamp expressions once on first read and caches the results.
 */
using ProtoBuf;
using UnityEngine;

[ProtoContract]
[ProtoDerivedFromData(399, typeof(ProtoData))]
public class ProtoWaterfallLTA : ProtoData {
    [ProtoMemberAttribute(2, IsRequired = false)]
    public string waterfallId;
    [ProtoMemberAttribute(3, IsRequired = false)]
    public string name;
    [ProtoMemberAttribute(4, IsRequired = false)]
    public ProtoExpression startTimestamp;
    [ProtoMemberAttribute(5, IsRequired = false)]
    public ProtoExpression endTimestamp;
    [ProtoMemberAttribute(6, IsRequired = false)]
    public string dlcBundleId;
    [ProtoMemberAttribute(7, IsRequired = false)]
    public string boostId;
    [ProtoMemberAttribute(8, IsRequired = false)]
    public int boostActiveDurationSec;
    [ProtoMemberAttribute(9, IsRequired = false)]
    public ProtoExpression requirementsExpression;
    [ProtoMemberAttribute(10, IsRequired = false)]
    public string ltaStructurePrefab;
    [ProtoMemberAttribute(11, IsRequired = false)]
    public string rewardDeco;
    [ProtoMemberAttribute(12, IsRequired = false)]
    public string atlas;
    [ProtoMemberAttribute(13, IsRequired = false)]
    public string progressImage;
    [ProtoMemberAttribute(14, IsRequired = false)]
    public string largeImage;
    [ProtoMemberAttribute(15, IsRequired = false)]
    public string milestone1BasicIcon;
    [ProtoMemberAttribute(16, IsRequired = false)]
    public string milestone1PremiumIcon;
    [ProtoMemberAttribute(17, IsRequired = false)]
    public string milestone2BasicIcon;
    [ProtoMemberAttribute(18, IsRequired = false)]
    public string milestone2PremiumIcon;
    [ProtoMemberAttribute(19, IsRequired = false)]
    public string milestone3BasicIcon;
    [ProtoMemberAttribute(20, IsRequired = false)]
    public string milestone3PremiumIcon;
    [ProtoMemberAttribute(21, IsRequired = false)]
    public string ltaBasicIcon;
    [ProtoMemberAttribute(22, IsRequired = false)]
    public string ltaPremiumIcon;
    [ProtoMemberAttribute(23, IsRequired = false)]
    public string FTUEIntro;
    [ProtoMemberAttribute(24, IsRequired = false)]
    public string FTUERepeatableIntro;
    [ProtoMemberAttribute(25, IsRequired = false)]
    public string FTUELTAComplete;
    [ProtoMemberAttribute(26, IsRequired = false)]
    public string FTUEOutro;
    /// <summary>
    /// Milestones are nested ProtoContract records serialized inline under tag 27.
    /// </summary>
    [ProtoMemberAttribute(27, IsRequired = false)]
    public ProtoWaterfallLTAMilestone[] milestoneData;

    // do not set this via ProtoBuf
    private long startTimestampEvaluated = -1;
    /// <summary>
    /// -1 marks a timestamp that has not been evaluated yet. These fields carry no ProtoMember tag,
    /// so serialization never writes or reads them.
    /// </summary>
    private long endTimestampEvaluated = -1;

    /// <summary>
    /// Evaluates startTimestamp on first read and reuses the result afterwards. An evaluation with
    /// no value yields 0, which is then cached. The cache does not follow later changes in what the
    /// expression returns. A result of exactly -1 matches the unset marker, so it is re-evaluated
    /// on every read.
    /// </summary>
    public long StartTimestampEvaluated {
        get {
            if (startTimestampEvaluated == -1) {
                startTimestampEvaluated = startTimestamp.EvaluateOrDefault(0L);
            }
            return startTimestampEvaluated;
        }
    }

    /// <summary>
    /// Same lazy caching for endTimestamp, with the same 0 fallback and -1 marker.
    /// </summary>
    public long EndTimestampEvaluated {
        get {
            if (endTimestampEvaluated == -1) {
                endTimestampEvaluated = endTimestamp.EvaluateOrDefault(0L);
            }
            return endTimestampEvaluated;
        }
    }
}

[ProtoContract]
[ProtoDerivedFromData(400, typeof(ProtoData))]
public class ProtoWaterfallMiniGame : ProtoData {
    [ProtoMemberAttribute(2, IsRequired = false)]
    public string waterfallId;
    [ProtoMemberAttribute(3, IsRequired = false)]
    public string name;
    [ProtoMemberAttribute(4, IsRequired = false)]
    public int durationSec;
    [ProtoMemberAttribute(5, IsRequired = false)]
    public int maxLavaRocks;
    [ProtoMemberAttribute(6, IsRequired = false)]
    public int minLavaRocks;
    [ProtoMemberAttribute(7, IsRequired = false)]
    public int lavaRockPerCount;
    [ProtoMemberAttribute(8, IsRequired = false)]
    public ProtoWaterfallMiniGameTemplate[] minigameTemplates;
    [ProtoMemberAttribute(9, IsRequired = false)]
    public string menuCardTitle;
    /// <summary>
    /// The validator attributes mark menuCardImg for checking as an icon reference and
    /// ConversionPrefab for checking as a resource path.
    /// </summary>
    [ProtoMemberAttribute(10, IsRequired = false)]
    [IconReferenceValidator]
    public string menuCardImg;
    [ProtoMemberAttribute(11, IsRequired = false)]
    [ResourcePathValidator]
    public string ConversionPrefab;
    [ProtoMemberAttribute(12, IsRequired = false)]
    public int lvlUnlock;
    [ProtoMemberAttribute(13, IsRequired = false)]
    public int minigamesPlayedCount;
    [ProtoMemberAttribute(14, IsRequired = false)]
    public ProtoExpression requirements;
}

[ProtoContract]
[ProtoDerivedFromData(401, typeof(ProtoData))]
public class ProtoWaterfallMiniGameTemplate : ProtoData {
    [ProtoMemberAttribute(2, IsRequired = false)]
    public string templateid;
    [ProtoMemberAttribute(3, IsRequired = false)]
    public string minigameid;
    [ProtoMemberAttribute(4, IsRequired = false)]
    public string silverLootTableId;
    [ProtoMemberAttribute(5, IsRequired = false)]
    public string goldLootTableId;
    [ProtoMemberAttribute(6, IsRequired = false)]
    public int chooseWeight;
    [ProtoMemberAttribute(7, IsRequired = false)]
    public string difficulty;
    /// <summary>
    /// Declared as a property, not a field; protobuf-net serializes it under tag 8 just the same.
    /// </summary>
    [ProtoMemberAttribute(8, IsRequired = false)]
    public ProtoExpression ltaAmountExpression { get; set; }
}


[ProtoContract]
[ProtoDerivedFromData(402, typeof(ProtoData))]
public class ProtoWaterfallLTAMilestone : ProtoData {
    [ProtoMemberAttribute(2, IsRequired = false)]
    public string LTAId;
    [ProtoMemberAttribute(3, IsRequired = false)]
    public int durationSec;
    [ProtoMemberAttribute(4, IsRequired = false)]
    public int basicBoostActiveDurationSec;
    [ProtoMemberAttribute(5, IsRequired = false)]
    public int premiumBoostActiveDurationSec;
}

[ProtoContract]
[ProtoDerivedFromData(403, typeof(ProtoData))]
public class ProtoWaterfallDailyQuest : ProtoData {
    [ProtoMemberAttribute(2, IsRequired = false)]
    public string questId;
    [ProtoMemberAttribute(3, IsRequired = false)]
    public string itemId;
    [ProtoMemberAttribute(4, IsRequired = false)]
    public ProtoExpression amountExpression { get; set; }
    [ProtoMemberAttribute(5, IsRequired = false)]
    public string lootTableId;
    [ProtoMemberAttribute(6, IsRequired = false)]
    public int chooseWeight;
}
[ProtoContract]
[ProtoDerivedFromData(404, typeof(ProtoData))]
public class ProtoWaterfallTuning : ProtoData
{
    [ProtoMemberAttribute(2, IsRequired = false)]
    public string tuningId;
    [ProtoMemberAttribute(3, IsRequired = false)]
    public ProtoExpression expressionValue { get; set; }
}
