/*
 * Hands a view-model collection of ProtoTabContent to the sibling UITabControl via Setup with 0.
 * HandlePropertyChanged is empty, so property changes never trigger a rebind here.
 */
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;

[RequireComponent(typeof(UITabControl))]
public class UITabControlBinder : UIBinderBase
{
	private UITabControl _target;

	[BindableProperty(BindableProperty.PropertyType.Property)]
	public string itemSource;

	protected override void HandlePropertyChanged(object sender, PropertyChangedEventArgs e = null)
	{
	}

	protected override void OnBind()
	{
		if (_target == null)
		{
			_target = GetComponent<UITabControl>();
		}
		if (!(_target == null))
		{
			object obj = Invoke(hostViewModel, itemSource);
			// A value of any other type, or null, leaves the tab control untouched.
			if (obj is IEnumerable<ProtoTabContent>)
			{
				_target.Setup(obj as IEnumerable<ProtoTabContent>, 0);
			}
		}
	}
}
