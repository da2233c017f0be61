using UnityEngine;

/// <summary>
/// The crafting of a workshop on the board: locked until the player reaches the workshop's unlock
/// level, idle after.
/// </summary>
public class WorkshopCollect : MonoBehaviour
{
	public WorkshopCollectState QueryCurrentState
	{
		get
		{
			SVDataScript dataScript = GetComponent<SVDataScript>();
			ProtoWorkshop workshop = dataScript == null ? null : dataScript.Data as ProtoWorkshop;
			return workshop != null && SVLevelManager.Instance.Level < workshop.levelUnlock ? WorkshopCollectState.Locked : WorkshopCollectState.Idle;
		}
	}
}
