using UnityEngine;

/// <summary>A tooltip whose background fits its text.</summary>
public class TTTooltip : SVTooltip
{
	/// <summary>The background widget's width and height follow the labels' text.</summary>
	public UIWidget background;

	public void refreshSize()
	{
		if (background == null)
		{
			return;
		}
		int longest = 0, lines = 0;
		foreach (UILabel label in GetComponentsInChildren<UILabel>(true))
		{
			foreach (string line in (label.text ?? string.Empty).Split('\n'))
			{
				longest = Mathf.Max(longest, line.Length);
				lines++;
			}
		}
		background.width = longest * 12 + 24;
		background.height = lines * 24 + 24;
	}
}
