/*
 * Holds one phase of an event as a protobuf record with optional reward, quest, time-gate and hint
 * fields, plus values derived from them. The quest and HUD quest are looked up by id through
 * SVProtoDatabase on first read and cached. The reward pair is built from rewardId and
 * rewardAmount on first read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

[ProtoContract]
public class ProtoPhase
{
    [ProtoMember(2, IsRequired = false)] 
    public string name;
    [ProtoMember(3, IsRequired = false)]
    public ProtoEventIntermediateReward[] intermediateRewards;
    [ProtoMember(4, IsRequired = false)]
    public string rewardId;
    [ProtoMember(5, IsRequired = false)]
    public int rewardAmount;
    [ProtoMember(6, IsRequired = false)]
    public string questId;
    [ProtoMember(7, IsRequired = false)]
    public string hudQuestId;
    [ProtoMember(8, IsRequired = false)]
    public float buyDiscount;
    [ProtoMember(9, IsRequired = false)]
    public int timeGatePrice;
    [ProtoMember(10, IsRequired = false)]
    public float timeGateDiscount;
    [ProtoMember(11, IsRequired = false)]
    public string hintIcon;
    [ProtoMember(12, IsRequired = false)]
    public string hintLocLabel;

    [ProtoMember(13, IsRequired = false)]
    public string questIdToProcess;
    private ProtoQuest _quest;
    private ProtoQuest _hudQuest;

    public int GetTimeGateCost()
    {
        // Rounds up after the discount is applied, so price 100 with discount 0.333 gives 66.7,
        // which becomes 67.
        return Mathf.CeilToInt(timeGatePrice * (1 - timeGateDiscount));
    }

    public ProtoQuest quest
    {
        get
        {
            // A null lookup result is not kept, so each later read queries again until one returns
            // a quest.
            if (_quest == null)
            {
                _quest = SVProtoDatabase.GetDataByTypeAndId<ProtoQuest>(questId);
            }
            return _quest;
        }
    }

    public ProtoQuest hudQuest
    {
        get
        {
            if (_hudQuest == null)
            {
                _hudQuest = SVProtoDatabase.GetDataByTypeAndId<ProtoQuest>(hudQuestId);
            }
            return _hudQuest;
        }
    }

    private KeyValuePair<string,int> _reward = new KeyValuePair<string, int>();

    public KeyValuePair<string, int> reward
    {
        get
        {
            // The default pair (null, 0) means the pair has not been built yet. Once built, later
            // changes to rewardId or rewardAmount are not picked up.
            if (_reward.Equals(new KeyValuePair<string,int>()))
            {
                _reward = new KeyValuePair<string, int>(rewardId, rewardAmount);
            }
            return _reward;
        }
    }
}
