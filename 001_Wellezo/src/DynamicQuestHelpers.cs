/// <summary>Texts of the dynamic quests' tasks.</summary>
public static class DynamicQuestHelpers
{
	/// <summary>The task's description: its text key with the suffix, from the quest texts.</summary>
	public static string GetLocalizedDescriptionForTask(ProtoDynamicQuestTask task, string suffix)
	{
		return Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.T("Quest", task.locKey + suffix);
	}
}
