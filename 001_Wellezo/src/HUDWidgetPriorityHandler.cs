using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps one HUD widget showing in each group: when a widget shows, the group's others of lower
/// priority hide; when one hides, HudWidgetDisabled tells the HUD to recheck what it shows.
/// </summary>
public class HUDWidgetPriorityHandler : MonoBehaviour
{
	public enum HUDWidgetGroup
	{
		Left,
		Right
	}

	public static event Action HudWidgetDisabled;

	private readonly List<HUDWidgetPriority> _visible = new List<HUDWidgetPriority>();

	private void Awake()
	{
		HUDWidgetPriority.VisibilityChanged += OnVisibilityChanged;
	}

	private void OnDestroy()
	{
		HUDWidgetPriority.VisibilityChanged -= OnVisibilityChanged;
	}

	private void OnVisibilityChanged(HUDWidgetPriority widget, bool visible)
	{
		if (!visible)
		{
			_visible.Remove(widget);
			HudWidgetDisabled?.Invoke();
			return;
		}
		_visible.Add(widget);
		foreach (HUDWidgetPriority other in _visible.Where(w => w != widget && w.Group == widget.Group && w.Priority < widget.Priority).ToList())
		{
			other.gameObject.SetActive(false);
		}
	}
}
