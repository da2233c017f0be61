using UnityEngine;

/// <summary>
/// MVVM wrapper for SVAlertBadge. currently only key property is supported
/// </summary>
public class BindableAlertBadge : SVAlertBadge, IBindableComponent
{
	/// <summary>
	/// Only a string value changes the badge key; null or any other type leaves the current key as
	/// it is.
	/// </summary>
	public void BindProperty(object propertyValue)
	{
		if (propertyValue is string)
			this.Key = propertyValue as string;
	}
}
