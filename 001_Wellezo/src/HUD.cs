using UnityEngine;

/// <summary>The HUD over the farm: the buttons and counters that stay on screen.</summary>
public class HUD : MonoBehaviour
{
	/// <summary>The HUD's element of that name, at any depth, or null.</summary>
	public static GameObject getHUDElementByName(string name)
	{
		if (SVUIManager.Instance == null || SVUIManager.Instance.CurrentHud == null)
		{
			return null;
		}
		foreach (Transform element in SVUIManager.Instance.CurrentHud.GetComponentsInChildren<Transform>(true))
		{
			if (element.name == name)
			{
				return element.gameObject;
			}
		}
		return null;
	}
}
