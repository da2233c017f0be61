using UnityEngine;

/// <summary>
/// The quest log dialog. The quest set with SetLastSelectedQuest is the one it shows selected when
/// it next opens.
/// </summary>
public class QuestLog : MonoBehaviour
{
	public static ProtoQuest LastSelectedQuest { get; private set; }

	public static void SetLastSelectedQuest(ProtoQuest quest)
	{
		LastSelectedQuest = quest;
	}
}
