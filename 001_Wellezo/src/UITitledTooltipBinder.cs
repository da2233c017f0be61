using UnityEngine;

/// <summary>
/// Shows a titled tooltip over its widget while the widget is pressed: its title and text are the
/// view model's properties (already localized), and it goes when the press ends.
/// </summary>
public class UITitledTooltipBinder : UIBinderBase
{
	public GameObject tooltipPrefab;

	[BindableProperty(BindableProperty.PropertyType.Property)]
	public string localizedTitleProperty;

	/// <summary>With 0 or more, the title is that element of the title property's list.</summary>
	public int titleIndex = -1;

	[BindableProperty(BindableProperty.PropertyType.Property)]
	public string localizedTextProperty;

	public int textIndex = -1;

	protected SVTooltip _tooltip;

	private GameObject _anchor;

	protected override void OnBind()
	{
	}

	/// <summary>The child of the widget that the tooltip hangs from, made on first use.</summary>
	protected GameObject GetOrCreateAnchor()
	{
		if (_anchor == null)
		{
			_anchor = NGUITools.AddChild(gameObject);
			_anchor.name = "TooltipAnchor";
		}
		return _anchor;
	}

	/// <summary>The tooltip's text: the text property's value, or empty without one.</summary>
	protected string GetLocalizedText()
	{
		return string.IsNullOrEmpty(localizedTextProperty) ? string.Empty : GetPropertyValue<string>(localizedTextProperty, textIndex) ?? string.Empty;
	}

	protected virtual SVTooltip CreateTooltip(GameObject prefab)
	{
		string title = string.IsNullOrEmpty(localizedTitleProperty) ? string.Empty : GetPropertyValue<string>(localizedTitleProperty, titleIndex);
		return TitledTooltip.AddTooltip(GetOrCreateAnchor(), prefab, title, GetLocalizedText());
	}

	private void OnPress(bool pressed)
	{
		if (!pressed)
		{
			OnMouseUp();
		}
		else if (_tooltip == null && hostViewModel != null)
		{
			_tooltip = CreateTooltip(tooltipPrefab);
		}
	}

	/// <summary>The press has ended: the tooltip goes.</summary>
	public virtual void OnMouseUp()
	{
		if (_tooltip != null)
		{
			_tooltip.Destroy();
			_tooltip = null;
		}
	}
}
