using UnityEngine;

/// <summary>Shows the bound property's value as its label's text.</summary>
public class UILabelBinder : UIBinderBase
{
	[BindableProperty(BindableProperty.PropertyType.Property)]
	public string labelProperty;

	protected override void OnBind()
	{
		GetComponent<UILabel>().text = GetPropertyValue<string>(labelProperty);
	}
}
