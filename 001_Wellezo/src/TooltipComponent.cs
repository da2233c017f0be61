using UnityEngine;

/// <summary>
/// Handles showing tooltips for objects that stay active.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class TooltipComponent : UnityEngine.MonoBehaviour
{
	// optional anchor for tooltip
	public GameObject TooltipAnchor;

	// required tooltip prefab
	public GameObject TooltipPrefab;

	// Horizontal and Vertical offset for tooltip
	public UnityEngine.Vector3 Offset;

	// Type of tooltip style exhibited, Press is when tooltip is on press
	// Click is when it is shown on click
	public enum TooltipStyle
	{
		Press,
		Click,
	}
	public TooltipStyle Style;

	// Text in the Tooltip
	[UnityEngine.HideInInspector]
	public string TooltipText;

	private SVTooltip _tooltip;

	void OnDestroy()
	{
		if (_tooltip != null)
		{
			// Destroyed together with the owner, so the tooltip does not outlive its anchor.
			_tooltip.Destroy();
			_tooltip = null;
		}
	}

	void ShowTooltip()
	{
		// Only one tooltip is kept at a time. A hidden tooltip is still non-null here, so it is
		// not created again.
		if (_tooltip == null && TooltipPrefab != null)
		{
			GameObject anchor = (TooltipAnchor == null) ? gameObject : TooltipAnchor;
			_tooltip = SVTooltip.AddTooltip(anchor, TooltipPrefab, TooltipText);
			// Assumes AddTooltip returns a tooltip. A null result would throw here.
			_tooltip.offset = Offset;
			if (Style == TooltipStyle.Press)
			{
				// Press tooltips stay up until the release calls HideTooltip. Click tooltips
				// dismiss themselves because nothing else hides them.
				_tooltip.autoDismiss = false;
			}
			else
			{
				_tooltip.autoDismiss = true;
			}
		}
	}

	void HideTooltip()
	{
		if (_tooltip != null)
		{
			_tooltip.Hide();
		}
	}

	public void OnPress(bool isPress)
	{
		// Don't do anything if the Tooltip style is not for Press
		if (Style != TooltipStyle.Press)
		{
			return;
		}

		if (isPress)
		{
			ShowTooltip();
		}
		else
		{
			HideTooltip();
		}
	}

	public void OnClick()
	{
		// Don't do anything if the Tooltip style is not for Click
		if (Style != TooltipStyle.Click)
		{
			return;
		}

		ShowTooltip();
	}
}
