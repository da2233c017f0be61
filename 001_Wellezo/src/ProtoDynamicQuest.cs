/*
 * Defines serialized tuning data for dynamic quests. A ProtoDynamicQuestSeries record (derived id
 * 256) groups quest definitions with timing, priority, expression-driven limits, streak flag
 * names, notification keys and task-selection rules, and can nest a ProtoDQQuantityConfig. Each
 * ProtoDynamicQuest names a giver and a reward and can carry filters built from
 * ProtoDynamicQuestFilter. Tasks are separate ProtoDynamicQuestTask records (derived id 257) with
 * ProtoDynamicQuestTaskParam candidates, and a series can point at specific tasks by id and weight
 * through ProtoDynamicQuestTaskSource.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
[ProtoDynamicSeriesValidator]
[ProtoDerivedFromData(256, typeof(ProtoData))]
public class ProtoDynamicQuestSeries : ProtoData {
    /// <summary>
    /// This array and the next two have no ProtoMember attribute, so protobuf neither reads nor
    /// writes them. The constructor does not set them either, so they stay null until code assigns
    /// them.
    /// </summary>
    public ProtoDynamicQuest[] matchAllFilteredQuestDefinitions;
    public ProtoDynamicQuest[] filteredQuestDefinitions;
    public ProtoDynamicQuest[] genericQuestDefinitions;

    /// <summary>
    /// Starts four array members as zero-length arrays rather than null. Every other reference
    /// member, including the expressions and possibleParams-style arrays, starts null.
    /// </summary>
    public ProtoDynamicQuestSeries()
        : base() {
        questDefinitions = new ProtoDynamicQuest[0];
        guaranteeAtLeastOneTaskFromTheseCategories = new string[0];
        specificTaskSources = new ProtoDynamicQuestTaskSource[0];
        excludeCategories = new string[0];
    }

    /// <summary>
    /// Member numbers in this class start at 2 and skip 12. A number already used in stored data
    /// must keep its meaning, so new members need fresh numbers.
    /// </summary>
    [ProtoMember(2, IsRequired = false)]
    public ProtoDynamicQuest[] questDefinitions { get; set; }

    [ProtoMember(3, IsRequired = false)]
    public int activeSeconds { get; set; }

    [ProtoMember(4, IsRequired = false)]
    public int questLogPriority { get; set; }

    /// <summary>
    /// This id and the next two must name ProtoSetting records, per their reference validators.
    /// </summary>
    [ProtoMember(5, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoSetting))]
    public string questHistoryFilterSettingId { get; set; }

    [ProtoMember(6, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoSetting))]
    public string questTaskHistoryFilterSettingId { get; set; }

    [ProtoMember(7, IsRequired = false)]
    [ProtoIdReferenceValidator( typeof(ProtoSetting) )]
    public string recentContentLevelRangeSettingId { get; set; }

    [ProtoMember(8, IsRequired = false)]
    public ProtoExpression requirementExpression { get; set; }

    [ProtoMember(9, IsRequired = false)]
    public ProtoExpression maxNumQuestsExpression { get; set; }

    /// <summary>
    /// Excluded from spreadsheet column mapping by its attribute; excludeCategories below carries
    /// the same marking.
    /// </summary>
    [ProtoMember(10, IsRequired = false)]
    [SkipSpreadsheetColumnMapping]
    public string[] guaranteeAtLeastOneTaskFromTheseCategories { get; set; }

    [ProtoMember(11, IsRequired = false)]
    public ProtoDynamicQuestTaskSource[] specificTaskSources { get; set; }

    [ProtoMember(13, IsRequired = false)]
    public string longestWinStreakFlagName { get; set; }

    [ProtoMember(14, IsRequired = false)]
    public string winStreakFlagName { get; set; }

    [ProtoMember(15, IsRequired = false)]
    public string loseStreakFlagName { get; set; }

    [ProtoMember(16, IsRequired = false)]
    public string dynamicTuningPrefix { get; set; }

    /// <summary>
    /// Checked by its validator against the App string table; almostDoneNotifLocKey is checked the
    /// same way.
    /// </summary>
    [ProtoMember(17, IsRequired = false)]
    [StringReferenceValidator("App", 0, true)]
    public string notifLocKey { get; set; }

    [ProtoMember(18, IsRequired = false)]
    public ProtoExpression maxTimeSecondsExpression { get; set; }

    [ProtoMember(19, IsRequired = false)]
    public ProtoExpression targetNumSessionsExpression { get; set; }

    [ProtoMember(20, IsRequired = false)]
    public bool useAllTasks { get; set; }

    [ProtoMember(21, IsRequired = false)]
    public int defaultTaskWeight { get; set; }

    [ProtoMember(22, IsRequired = false)]
    [SkipSpreadsheetColumnMapping]
    public string[] excludeCategories { get; set; }

    [ProtoMember(23, IsRequired = false)]
    [StringReferenceValidator("App", 0, true)]
    public string almostDoneNotifLocKey { get; set; }

    [ProtoMember(24, IsRequired = false)]
    public int almostDoneNotifSeconds { get; set; }

    [ProtoMember(25, IsRequired = false)]
    public ProtoDQQuantityConfig dqTaskQuantityConfig { get; set; }
}

/// <summary>
/// Not registered as a ProtoData subtype, so it is serialized as a nested message inside whatever
/// holds it, here the series' dqTaskQuantityConfig. Its floats read as 0 when absent.
/// </summary>
[ProtoContract]
public class ProtoDQQuantityConfig {
    public ProtoDQQuantityConfig() {
    }
    [ProtoMember(1, IsRequired = false)]
    public ProtoExpression cropTaskCapExpression { get; set; }
    [ProtoMember(2, IsRequired = false)]
    public float baseRuinAddChance { get; set; }
    [ProtoMember(3, IsRequired = false)]
    public float lowRuinAddChance { get; set; }
    [ProtoMember(4, IsRequired = false)]
    public float highRuinAddChance { get; set; }
    [ProtoMember(5, IsRequired = false)]
    public float lowRuinAddSeconds { get; set; }
    [ProtoMember(6, IsRequired = false)]
    public float highRuinAddSeconds { get; set; }
}

/// <summary>
/// One quest definition inside a series: a giver, a reward loot table, a filter expression, four
/// optional typed filters, and dialog, animation and reward display overrides.
/// </summary>
[ProtoContract]
public class ProtoDynamicQuest {
    public ProtoDynamicQuest() { }

    [ProtoMember(1, IsRequired = false)]
    public string questId { get; set; }

    /// <summary>
    /// giverName must name a ProtoHero record, and rewardLootTableId a ProtoLootTable record, per
    /// the reference validators.
    /// </summary>
    [ProtoMember(2, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoHero))]
    public string giverName { get; set; }

    [ProtoMember(3, IsRequired = false)]
    public ProtoExpression filterExpression { get; set; }
    
    [ProtoMember(4, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoLootTable))]
    public string rewardLootTableId { get; set; }

    [ProtoMember(5, IsRequired = false)]
    public bool mustMatchAll { get; set; }

    /// <summary>
    /// The four typed filters are excluded from spreadsheet column mapping and are null unless the
    /// data supplies them.
    /// </summary>
    [ProtoMember(6, IsRequired = false)]
    [SkipSpreadsheetColumnMapping]
    public ProtoDynamicQuestFilter typeFilter { get; set; }

    [ProtoMember(7, IsRequired = false)]
    [SkipSpreadsheetColumnMapping]
    public ProtoDynamicQuestFilter paramFilter { get; set; }

    [ProtoMember(8, IsRequired = false)]
    [SkipSpreadsheetColumnMapping]
    public ProtoDynamicQuestFilter categoryFilter { get; set; }

    [ProtoMember(9, IsRequired = false)]
    [SkipSpreadsheetColumnMapping]
    public ProtoDynamicQuestFilter idFilter { get; set; }

    [ProtoMember(10, IsRequired = false)]
    public string rewardIconOverride { get; set; }

    [ProtoMember(11, IsRequired = false)]
    [StringReferenceValidator( "Dialogs", 0, true )]
    public string rewardTextOverride { get; set; }

    [ProtoMember(12, IsRequired = false)]
    public string progressDialog { get; set; }

    [ProtoMember(13, IsRequired = false)]
    public string completeDialog { get; set; }

    [ProtoMember(14, IsRequired = false)]
    public string giverProgressAnimation { get; set; }

    [ProtoMember(15, IsRequired = false)]
    public string giverCompletionAnimation { get; set; }

    [ProtoMember(16, IsRequired = false)]
    public bool rewardIsLootTable { get; set; }
}

public class ProtoDynamicQuantityConfig {
}

/// <summary>
/// One filter: a filter type plus parameter strings and an int array. The two arrays are separate
/// members, and nothing here checks that their lengths agree.
/// </summary>
[ProtoContract]
public class ProtoDynamicQuestFilter {
    public ProtoDynamicQuestFilter() { }

    [ProtoMember(1, IsRequired = false)]
    public QuestFictionFilterType filterType { get; set; }

    [ProtoMember(2, IsRequired = false)]
    public string[] filterParams { get; set; }

    [ProtoMember(3, IsRequired = false)]
    public int[] paramFrequencies { get; set; }
}

/// <summary>
/// Names a task by id with a selection weight. The class is also its own IEqualityComparer, so an
/// instance can be passed to a HashSet or LINQ Distinct to compare sources by task id alone.
/// </summary>
[ProtoContract]
public class ProtoDynamicQuestTaskSource : IEqualityComparer<ProtoDynamicQuestTaskSource> {
    public ProtoDynamicQuestTaskSource() { }

    [ProtoMember(1, IsRequired = false)]
    public string taskId { get; set; }
    
    [ProtoMember(2, IsRequired = false)]
    public int weight { get; set; }

    /// <summary>
    /// Compares only taskId and ignores weight. For example, sources ("dig", 3) and ("dig", 7) are
    /// equal, so a set built with this comparer keeps just the first. Two null ids compare equal; a
    /// null x or y throws NullReferenceException.
    /// </summary>
    public bool Equals(ProtoDynamicQuestTaskSource x, ProtoDynamicQuestTaskSource y) {
        return x.taskId == y.taskId;
    }

    /// <summary>
    /// Hashes taskId alone so it agrees with Equals. A null source, or a source whose taskId is
    /// null, throws NullReferenceException here.
    /// </summary>
    public int GetHashCode(ProtoDynamicQuestTaskSource source) {
        return source.taskId.GetHashCode();
    }
}

/// <summary>
/// A task template, registered as derived id 257 and checked by ProtoDynamicTaskValidator. It holds
/// categories and xor lists for selection, a type and subtype, parameter choice settings with fixed
/// params or weighted possibleParams, localization, and expressions for amount, time, caps, skip
/// prices and reward value.
/// </summary>
[ProtoContract]
[ProtoDynamicTaskValidator]
[ProtoDerivedFromData(257, typeof(ProtoData))]
public class ProtoDynamicQuestTask : ProtoData {

    public ProtoDynamicQuestTask() { }

    [ProtoMember(2, IsRequired = false)]
    [SkipSpreadsheetColumnMapping]
    public string[] categories { get; set; }
    
    [ProtoMember(3, IsRequired = false)]
    public QuestTaskType type { get; set; }

    [ProtoMember(4, IsRequired = false)]
    public string subType { get; set; }
    
    [ProtoMember(5, IsRequired = false)]
    [IconReferenceValidator]
    public string genericIcon { get; set; }

    [ProtoMember(6, IsRequired = false)]
    public ParamChoiceTarget paramChoiceTarget { get; set; }

    [ProtoMember(7, IsRequired = false)]
    public ParamChoiceType paramChoiceType { get; set; }

    [ProtoMember(8, IsRequired = false)]
    public string param { get; set; }

    [ProtoMember(9, IsRequired = false)]
    public string param2 { get; set; }

    [ProtoMember(10, IsRequired = false)]
    public ProtoDynamicQuestTaskParam[] possibleParams { get; set; }
    
    /// <summary>
    /// Checked by its validator against the Quest string table.
    /// </summary>
    [ProtoMember(11, IsRequired = false)]
    [StringReferenceValidator( "Quest" )]
    public string locKey { get; set; }

    [ProtoMember(12, IsRequired = false)]
    public ParamLocClass paramLocClass { get; set; }

    [ProtoMember(13, IsRequired = false)]
    public ParamLocClass param2LocClass { get; set; }

    /// <summary>
    /// amountBaseExpression, hardSkipPrice, softSkipPrice and timePerUnitExpression carry an int
    /// range validator from 0 to int.MaxValue. rewardValueMultiplier and amountMultiplierExpression
    /// use 0 to float.MaxValue, while amountCapExpression and filterExpression have no range
    /// validator.
    /// </summary>
    [ProtoMember(14, IsRequired = false)]
    [ExpressionIntRangeValidator(0, int.MaxValue, 0)]
    public ProtoExpression amountBaseExpression { get; set; }

    [ProtoMember(15, IsRequired = false)]
    [ExpressionIntRangeValidator(0, int.MaxValue, 0)]
    public ProtoExpression hardSkipPrice { get; set; }

    [ProtoMember(16, IsRequired = false)]
    [ExpressionIntRangeValidator(0, int.MaxValue, 0)]
    public ProtoExpression softSkipPrice { get; set; }

    [ProtoMember(17, IsRequired = false)]
    [ExpressionFloatRangeValidator(0.0f, float.MaxValue, 0.0f)]
    public ProtoExpression rewardValueMultiplier { get; set; }

    [ProtoMember(18, IsRequired = false)]
    [ExpressionIntRangeValidator(0, int.MaxValue, 0)]
    public ProtoExpression timePerUnitExpression { get; set; }

    [ProtoMember(19, IsRequired = false)]
    [ExpressionFloatRangeValidator(0.0f, float.MaxValue, 0.0f)]
    public ProtoExpression amountMultiplierExpression { get; set; }

    [ProtoMember(20, IsRequired = false)]
    public ProtoExpression amountCapExpression { get; set; }

    [ProtoMember(21, IsRequired = false)]
    [SkipSpreadsheetColumnMapping]
    public string[] xorCategories { get; set; }

    [ProtoMember(22, IsRequired = false)]
    [SkipSpreadsheetColumnMapping]
    public string[] xorTaskIds { get; set; }

    [ProtoMember(23, IsRequired = false)]
    public ProtoExpression filterExpression { get; set; }
}

/// <summary>
/// One candidate value for a task's param, with optional expressions for filtering it and for
/// weighting it.
/// </summary>
[ProtoContract]
public class ProtoDynamicQuestTaskParam {
    public ProtoDynamicQuestTaskParam() {
    }

    [ProtoMember(1, IsRequired = false)]
    public string param { get; set; }

    [ProtoMember(2, IsRequired = false)]
    public ProtoExpression filterExpression { get; set; }

    [ProtoMember(3, IsRequired = false)]
    public ProtoExpression weightExpression { get; set; }
}
