using System;
using UnityEngine;

/// <summary>
/// A dialog on screen: the component every dialog's root carries. Closing it goes through
/// SVUIManager, which tells the dialog's components (OnDialogClosing), runs CloseDelegate and
/// raises DialogClosing before the dialog goes.
/// </summary>
public class SVDialog : MonoBehaviour
{
	/// <summary>Raised with each dialog as it closes.</summary>
	public static event Action<SVDialog> DialogClosing;

	/// <summary>Run when this dialog closes.</summary>
	public Action CloseDelegate;

	/// <summary>The id the dialog opens and closes under: its prefab's name.</summary>
	public string DialogId { get; internal set; }

	/// <summary>The depth the dialog's panels are drawn at.</summary>
	public int Depth { get; internal set; }

	internal void RaiseClosing()
	{
		gameObject.BroadcastMessage("OnDialogClosing", null, SendMessageOptions.DontRequireReceiver);
		CloseDelegate?.Invoke();
		DialogClosing?.Invoke(this);
	}

	/// <summary>Closes the dialog; with immediate, it is gone before this returns.</summary>
	public void CloseDialog(bool closePanel = true, bool immediate = false)
	{
		if (SVUIManager.Instance != null)
		{
			SVUIManager.Instance.CloseDialog(gameObject, immediate);
		}
	}

	/// <summary>Draws the added object's panels depthOffset above the dialog (or at it, without relative).</summary>
	public void AdjustAddedWidgetPanelDepthsByOffset(GameObject added, int depthOffset, bool relative)
	{
		foreach (UIPanel panel in added.GetComponentsInChildren<UIPanel>(true))
		{
			panel.depth = (relative ? Depth : 0) + depthOffset;
		}
	}

	/// <summary>Draws the added object's panels above every panel of the dialog.</summary>
	public void AdjustAddedWidgetPanelDepthsToFront(GameObject added)
	{
		int front = Depth;
		foreach (UIPanel panel in GetComponentsInChildren<UIPanel>(true))
		{
			if (!panel.transform.IsChildOf(added.transform))
			{
				front = Math.Max(front, panel.depth);
			}
		}
		AdjustAddedWidgetPanelDepthsByOffset(added, front + 1, false);
	}
}
