using System.Collections;
using UnityEngine;

/// <summary>
/// A button that opens a dialog when its trigger fires: its prefab, now or, with isQueued, after
/// the open dialogs have closed. Subclasses choose what opens by overriding OpenDialog.
/// </summary>
public class SVButtonOpenDialog : SVButtonAction
{
	public SVDialog dialogPrefab;

	public bool isQueued;

	protected override void PerformAction()
	{
		base.PerformAction();
		StartCoroutine(OpenDialog());
	}

	protected virtual IEnumerator OpenDialog()
	{
		if (dialogPrefab != null)
		{
			SVUIManager.Instance.QueueOrOpenDialog(dialogPrefab, isQueued);
		}
		yield break;
	}
}
