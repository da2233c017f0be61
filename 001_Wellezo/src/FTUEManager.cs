using System.Linq;

/// <summary>
/// The first-time user experience: the tutorial is active while one of the game data's FTUE quests
/// runs. Tutorial actions leave here the name of the object they spawned, for the action that
/// removes it.
/// </summary>
public static class FTUEManager
{
	public static string objectThatSpawned = string.Empty;

	public static bool IsFTUEActive()
	{
		return SVProtoDatabase.GetDataByType<ProtoQuest>(true).Values.Any(q => q.isFTUE && q.runtimeState == ProtoQuestState.Active);
	}
}
