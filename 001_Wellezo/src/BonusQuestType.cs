/// <summary>
/// Four bonus quest layouts, differing in which quests repeat and when rewards arrive.
/// </summary>
public enum BonusQuestType
{
    QuestWithIntermediateRewards,
    SingleRepeatableQuest,
    MultiRepeatableQuest,
    MultiQuestWithLastRepeatable
}
