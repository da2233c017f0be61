/*
 * Feeds a string-to-int reward table from the view model into the GenericCollectDialog on the same
 * object, then sets the dialog up, optionally passing a GameObject for it to close. It rebinds
 * when the bound property changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.ComponentModel;

[RequireComponent(typeof(GenericCollectDialog))]
public class GenericCollectDialogBinder : UIBinderBase
{
	[BindableProperty(BindableProperty.PropertyType.Property)]
	public string bindProperty;

	[BindableProperty(BindableProperty.PropertyType.Property)]
	public string dialogToClose;

	private GenericCollectDialog _dialog;

	public bool grantReward = true;

	protected override void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		// Only a change to the property named by bindProperty triggers a rebind; other
		// notifications, and null event args, are ignored.
		if (e != null && e.PropertyName == bindProperty)
			CheckAndBind();
	}

	protected override void OnBind()
	{
		_dialog = gameObject.GetComponent<GenericCollectDialog>();
		if (bindProperty.IsNotNullOrEmpty())
		{
			var o = GetPropertyValue<object>(bindProperty);
			// Any other value, including null, leaves the dialog untouched and Setup is not
			// called.
			if (o is Dictionary<string, int>)
			{
				_dialog.Rewards = o as Dictionary<string, int>;

				GameObject closeThis = null;
				if (dialogToClose.IsNotNullOrEmpty())
				{
					var closeThisObject = GetPropertyValue<object>(dialogToClose);
					// If the named property does not yield a GameObject, closeThis stays null and
					// Setup gets null.
					if (closeThisObject is GameObject)
					{
						closeThis = closeThisObject as GameObject;
					}
				}
				_dialog.Setup(null, closeThis, grantReward);
			}
		}
	}
}
