using UnityEngine;

/// <summary>
/// A tab of a tabbed panel: selecting it shows its content and hides its siblings'. Its content is
/// the target, or a copy of the target prefab made under the prefab parent.
/// </summary>
[RequireComponent(typeof(SVTab))]
public class GameSettingsTab : MonoBehaviour
{
	public GameObject target;
	public GameObject targetPrefab;
	public GameObject targetPrefabParent;

	protected GameSettingsTab[] allTabs;
	protected SVTab tab;

	public bool IsActive { get { return tab != null && tab.IsActive; } }

	/// <summary>Shows the tab's content (or hides it); the content is made from the prefab when there is none yet.</summary>
	public virtual void SetStatus(bool status)
	{
		if (tab == null)
		{
			allTabs = transform.parent.GetComponentsInChildren<GameSettingsTab>(true);
			tab = GetComponent<SVTab>();
		}
		tab.IsActive = status;
		if (target == null && status && targetPrefab != null)
		{
			target = NGUITools.AddChild(targetPrefabParent, targetPrefab);
		}
		if (target != null)
		{
			target.SetActive(status);
		}
	}

	/// <summary>Shows this tab and hides the others.</summary>
	public virtual void Select()
	{
		SetStatus(true);
		foreach (GameSettingsTab other in allTabs)
		{
			if (other != this)
			{
				other.SetStatus(false);
			}
		}
	}

	private void OnClick()
	{
		Select();
	}
}
