/*
 * Base class for V2 events, which derived event types extend from tag 1000 up. It holds the state,
 * start and end timestamp expressions, requirements, level unlock, gem tabs, FTUE quest ids, bonus
 * quests, experiment and temporary buildings, plus virtual dialog names that subclasses may
 * re-declare. The nested gem tab type loads its prefab lazily through SVAssetManager.
 */
using ProtoBuf;
using UnityEngine;
using PlatformUnityIL;


/// <summary>
/// EOS V2 Event class.
/// </summary>
[ProtoContract]
[ProtoDerivedFromData(237, typeof(ProtoData))]
public class ProtoEventV2 : ProtoData
{
    public ProtoEventV2()
    {
    }



    [ProtoMember(2, IsRequired = false)]
    public ProtoEventV2State state;

    [ProtoMember(3, IsRequired = false)]
    public ProtoExpression startTimestamp;

    [ProtoMember(4, IsRequired = false)]
    public ProtoExpression endTimestamp;

    [ProtoMember(5, IsRequired = false)]
    public ProtoExpression requirements;

    /// <summary>
    /// The validator is given 1 and 1000 as the bounds for the unlock level.
    /// </summary>
    [IntRangeValidator(1, 1000)]
    [ProtoMember(6, IsRequired = false)]
    public int levelUnlock;

    [ProtoMember(7, IsRequired = false)]
    public ProtoEventV2GemTab[] gemTabs;

    [ProtoMember(8, IsRequired = false)]
    public string introFTUEQuestId;

    [ProtoMember(9, IsRequired = false)]
    public string endFTUEQuestId;

    [ProtoMember(10, IsRequired = false)]
    public ProtoEventV2BonusQuest[] bonusQuests;
    
    [ProtoIdReferenceValidator(typeof(ProtoEosExperiment), false)]
    [ProtoMember(11, IsRequired = false)]
    public string experiment;

    [ProtoMember(12, IsRequired = false)]
    public ProtoEventV2TempBuilding[] tempBuildings;

    /// <summary>
    /// Gives null when bonusQuests is null or empty. Otherwise it gives the first entry's questId,
    /// which can itself be null. For quests [A, B] it gives A's id.
    /// </summary>
    public string firstBonusQuestId
    {
        get
        {
            if (bonusQuests != null && bonusQuests.Length > 0)
            {
                return bonusQuests[0].questId;
            }

            return null;
        }
    }

    /// <summary>
    /// Ties the GemDialog prefab to EventV2_GEM_MainViewModel for validation. CleanupDialog below
    /// is tied the same way to ItemsCleanedUpViewModel.
    /// </summary>
    [ProtoUIPrefabValidator(false, typeof(EventV2_GEM_MainViewModel))]
    [ProtoMember(100, IsRequired = false)]
    public virtual string GemDialog { get; set; }

    [ProtoMember(101, IsRequired = false)]
    public virtual string RewardDialog { get; set; }

    [ProtoUIPrefabValidator(false, typeof(ItemsCleanedUpViewModel))]
    [ProtoMember(102, IsRequired = false)]
    public virtual string CleanupDialog { get; set; }

    [ProtoMember(103, IsRequired = false)]
    public virtual string BonusRewardDialog { get; set; }

    [ProtoMember(104, IsRequired = false)]
    public virtual string BonusQuestProgressPanel { get; set; }
}

[ProtoContract]
public class ProtoEventV2BonusQuest
{
    [ProtoMember(1, IsRequired = false)]
    public string questId;

    [ProtoMember(2, IsRequired = false)]
    public string lootTableId;

    [ProtoMember(3, IsRequired = false)]
    public bool autoGrantReward;

    [ProtoMember(4, IsRequired = false)]
    public int questType;
}


[ProtoContract]
public class ProtoEventV2GemTab
{
    [ProtoMember(1, IsRequired = false)]
    public string name;

    [ProtoMember(2, IsRequired = false)]
    [IconReferenceValidator]
    public string icon;

    [ProtoMember(3, IsRequired = false)]
    [ResourcePathValidator]
    public string prefab;

    [ProtoMember(4, IsRequired = false)]
    public ProtoExpression unlockExpression;

    /// <summary>
    /// This has no ProtoMember, so the selection state lives only in memory and is never
    /// serialized.
    /// </summary>
    public bool tabSelected { get; set; }

    private GameObject _runtimePrefab;
    /// <summary>
    /// Loads the prefab on first access and keeps it. If the load returns null, the next access
    /// tries again. Because Unity overloads == for destroyed objects, a prefab that has been
    /// destroyed also compares equal to null and is loaded again.
    /// </summary>
    public GameObject RuntimePrefab
    {
        get
        {
            if (this._runtimePrefab == null)
            {
                this._runtimePrefab = SVAssetManager.Load<GameObject>(this.prefab);
            }

            return this._runtimePrefab;
        }
    }
}

[ProtoContract]
public class ProtoEventV2TempBuilding
{
    [ProtoMember(1, IsRequired = false)]
    public string name;
}
