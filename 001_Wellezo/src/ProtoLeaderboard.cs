/*
 * Protobuf-net ProtoData record for a leaderboard: start and end time expressions, a server key
 * with an optional suffix expression, a tier selector, reward tiers and an inventory points item.
 * LeaderboardServerKey joins the stored key and the evaluated suffix into one string.
 */
using ProtoBuf;
using UnityEngine;

[ProtoContract()]
[ProtoDerivedFromData(241, typeof(ProtoData))]
public class ProtoLeaderboard : ProtoData
{
    /// <summary>
    /// Appends the evaluated suffix to the base key. With leaderboardServerKey "abc" and a suffix
    /// evaluating to "2", the result is "abc2". When EvaluateOrDefault falls back to string.Empty,
    /// the base key comes back unchanged, and a null base key concatenates as empty.
    /// </summary>
    public string LeaderboardServerKey
    {
        get
        {
            return this.leaderboardServerKey + this.leaderboardServerKeySuffix.EvaluateOrDefault(string.Empty);
        }
    }
    [ProtoMember(1, IsRequired = false)]
    [ProtoExpressionValidator]
    public ProtoExpression startTime;
    [ProtoMember(2, IsRequired = false)]
    [ProtoExpressionValidator]
    public ProtoExpression endTime;
    [ProtoMember(3, IsRequired = false)] [ProtoTooltipDescription("The leaderboard template name followed by a unique string (Eg. Event019_stage1---test)\n Template name is in zMake/Setup/leaderboardsConfigV2.json")] public string leaderboardServerKey;
    [ProtoMember(4, IsRequired = false)] [ProtoTooltipDescription("Expression to determine the possible leaderboard tiers the player can be in")] [ProtoExpressionValidator] public ProtoExpression tierSelector;
    [ProtoMember(6, IsRequired = false)]
    [ProtoClassArrayReferenceValidator(typeof(ProtoLeaderboardRewardTier))]
    public ProtoLeaderboardRewardTier[] rewardTiers;
    [ProtoMember(7, IsRequired = false)] [ProtoIdReferenceValidator(typeof(ProtoInventoryItem), isListOnly:true)] public string inventoryPointKey;
    [ProtoMember(8, IsRequired = false)] [ProtoTooltipDescription("Optional Expression to determine the numerical suffix of leaderboardServerKey")] [ProtoExpressionValidator] public ProtoExpression leaderboardServerKeySuffix;
}

[ProtoContract()]
public class ProtoLeaderboardRewardTier
{
    [ProtoMember(2, IsRequired = false)] public string tierId;
    [ProtoMember(3, IsRequired = false)] public string lootTableId;
    [ProtoMember(4, IsRequired = false)] public string iconName;
    [ProtoMember(5, IsRequired = false)] public float rankPercentile;
	
}
