using UnityEngine;

/// <summary>
/// The tutorial's notification dialog, whose speech bubble guides the player through a step.
/// HideDialog closes it wherever it is open.
/// </summary>
public class FTUENotifDialog : MonoBehaviour
{
	public static void HideDialog()
	{
		SVUIManager.Instance.CloseDialogsByType<FTUENotifDialog>();
	}
}
