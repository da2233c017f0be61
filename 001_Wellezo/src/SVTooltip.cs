using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tooltip over a target: a copy of its prefab at the target's position plus offset, showing its
/// text. An auto-dismissing tooltip goes at the next tap anywhere.
/// </summary>
public class SVTooltip : MonoBehaviour
{
	private static readonly List<SVTooltip> s_shown = new List<SVTooltip>();

	public Vector3 offset;

	public bool autoDismiss;

	public GameObject Target { get; private set; }

	public string Text { get; private set; }

	public static SVTooltip AddTooltip(GameObject target, GameObject prefab, string text)
	{
		GameObject tooltipObject = prefab != null ? Object.Instantiate(prefab, target.transform) : NGUITools.AddChild(target);
		tooltipObject.name = "Tooltip";
		SVTooltip tooltip = tooltipObject.GetComponent<SVTooltip>() ?? tooltipObject.AddComponent<SVTooltip>();
		tooltip.Target = target;
		tooltip.Text = text;
		UILabel label = tooltipObject.GetComponentInChildren<UILabel>(true) ?? tooltipObject.AddComponent<UILabel>();
		label.text = text;
		tooltip.transform.position = target.transform.position + tooltip.offset;
		s_shown.Add(tooltip);
		return tooltip;
	}

	public static void DismissAllTooltips()
	{
		foreach (SVTooltip tooltip in s_shown.ToArray())
		{
			if (tooltip != null)
			{
				tooltip.Destroy();
			}
		}
		s_shown.Clear();
	}

	/// <summary>Whether this tooltip shows that text over that target.</summary>
	public bool Equals(GameObject target, string text)
	{
		return Target == target && Text == text;
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Destroy()
	{
		s_shown.Remove(this);
		Object.Destroy(gameObject);
	}

	private void LateUpdate()
	{
		if (Target != null)
		{
			transform.position = Target.transform.position + offset;
		}
	}
}
