/*
 * Extends the base tooltip with a title label; setting Title rewrites the label and calls
 * refreshSize so the tooltip resizes to fit it.
 */
using UnityEngine;

public class TitledTooltip : TTTooltip 
{
	public UILabel TitleLabel;
	public TTTooltip test;
	public string Title
	{
		get { return TitleLabel.text; }
		set 
		{
			TitleLabel.text = value;
			refreshSize();
		}
	}

	public bool Equals(GameObject target, string title, string text)
	{
		return base.Equals(target, text) && Title == title;
	}

	public static SVTooltip AddTooltip(GameObject target, GameObject prefab, string title, string text)
	{
		SVTooltip tooltip = SVTooltip.AddTooltip (target, prefab, text);

		// Returns null, not the created tooltip, when the prefab's tooltip is not this subclass.
		if(tooltip != null && tooltip is TitledTooltip)
		{
			(tooltip as TitledTooltip).Title = title;
			return tooltip;
		}
		return null;
	}
}
