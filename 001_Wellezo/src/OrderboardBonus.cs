/*
 * Holds order-board bonus data: total XP, fill count, buy-through cost, level, and a list of
 * rewards, each with an id, amount and chance. The three fields under "runtime only" have no
 * ProtoMember, so protobuf-net neither writes nor reads them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(232, typeof(ProtoData))]
public class ProtoOrderboardBonus : ProtoData
{
    [ProtoMember(2, IsRequired = false)]
    public int totalXP;
    [ProtoMember(3, IsRequired = false)]
    public int numberofFills;
    [ProtoMember(4, IsRequired = false)]
    public int buythroughCost;
    [ProtoMember(5, IsRequired = false)]
    public ProtoOrderboardBonusReward[] rewards;

    [ProtoMember(6, IsRequired = false)]
    public int level;

    //runtime only
    public int runtimeProgress;
    public int runtimeNumberOfFills;
    public float runtimeTimeUntilExpiry;
}

[ProtoContract]
public class ProtoOrderboardBonusReward
{
    [ProtoMember(1, IsRequired = false)]
    public string rewardId;
    [ProtoMember(2, IsRequired = false)]
    public int rewardAmount;
    [ProtoMember(3, IsRequired = false)]
    public float chance;
    KeyValuePair<string, int> _bonusReward;
    KeyValuePair<string, int> BonusReward
    {
        get
        {
            // A default pair has a null key and a zero value. The pair is built from rewardId and
            // rewardAmount on first read and then kept, so later changes to those fields don't
            // show unless the kept pair is still default.
            if(_bonusReward.Equals(new KeyValuePair<string,int>()))
            {
                _bonusReward = new KeyValuePair<string, int>(rewardId, rewardAmount);
            }
            return _bonusReward;
        }
    }
}
