/*
 * Describes one co-op challenge as serialized data: its id, a duration expression, a rewards loot
 * table, goal and contribution limits, a maximum number of orders, a start-time expression, a
 * guild currency name and a jackpot multiplier expression.
 */
using ProtoBuf;
using PlatformUnityIL;


[ProtoContract]
public class ProtoCoopChallenge
{
    [ProtoMember(2, IsRequired = false)]
    public string challengeId;

    [ProtoMember(3, IsRequired = false)]
    public ProtoExpression duration;

    [ProtoMember(4, IsRequired = false)]
    public string rewardsLootTableId;

    [ProtoMember(5, IsRequired = false)]
    public int baseGoal;



    [ProtoMember(6, IsRequired = false)]
    public int maxContribution;

    [ProtoMember(7, IsRequired = false)]
    public int maxNumOfOrders;

    [ProtoMember(8, IsRequired = false)]
    public ProtoExpression startTime;

    [ProtoMember(9, IsRequired = false)]
    public string guildCurrencyName;

    [ProtoMember(10, IsRequired = false)]
    public ProtoExpression jackpotMultiplier;
}
