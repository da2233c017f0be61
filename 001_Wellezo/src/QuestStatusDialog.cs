using UnityEngine;

/// <summary>
/// A dialog that shows a quest's status: once it starts it fills in its texts, its tasks and its
/// rewards from the quest. Its buttons lead to the community dialog's boost tabs; by default they
/// do nothing.
/// </summary>
public class QuestStatusDialog : MonoBehaviour
{
	/// <summary>The quest shown; set before the dialog starts.</summary>
	public ProtoQuest Quest { get; set; }

	protected virtual void Start()
	{
		questStatusStart();
		ShowTasks();
		ShowRewards();
	}

	public virtual void questStatusStart()
	{
	}

	public virtual void ShowTasks()
	{
	}

	public virtual void ShowRewards()
	{
	}

	public virtual void GoToBoostsTab()
	{
	}

	public virtual void GoToBoostCollectionTab()
	{
	}
}
