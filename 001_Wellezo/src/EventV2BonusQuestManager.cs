/// <summary>
/// The bonus quests of a timed event (ProtoEventV2.bonusQuests), held by its context.
/// </summary>
public class EventV2BonusQuestManager
{
}
