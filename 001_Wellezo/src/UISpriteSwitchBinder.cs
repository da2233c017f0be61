/*
 * Shows one sprite on a UISprite chosen by a state value from the view model. A change to
 * stateProperty calls CheckAndBind. OnBind turns the value into a string, takes the first pair
 * that has a sprite name and whose state text contains that string, and applies it, optionally
 * scaling to the size captured on first bind.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

[Serializable]
[StructLayout(LayoutKind.Sequential)]
public class StateSpritePair
{
	public string state;

	public string sprite;
}

[RequireComponent(typeof(UISprite))]
public class UISpriteSwitchBinder : UIBinderBase
{
	[BindableProperty(BindableProperty.PropertyType.Property)]
	public string stateProperty;

	public StateSpritePair[] sprites;

	public bool makePixelPerfect;

	public bool scaleToFit;

	private UISprite _target;

	private Vector2 _originalSize;

	protected override void HandlePropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e = null)
	{
		if (e != null && e.PropertyName == stateProperty)
		{
			CheckAndBind();
		}
	}

	protected override void OnBind()
	{
		if (_target == null)
		{
			_target = GetComponent<UISprite>();
			_originalSize = new Vector2(_target.width, _target.height);
		}
		if (!(_target == null))
		{
			object state = Invoke(hostViewModel, stateProperty);
			if (state != null)
			{
				string stateName = state.ToString();
				string spriteName = null;
				if (!string.IsNullOrEmpty(stateName))
				{
					StateSpritePair[] array = sprites;
					foreach (StateSpritePair stateSpritePair in array)
					{
						// Contains is a substring test: a pair with state "Idle,Busy" matches the
						// value "Busy", and so does a pair "Busy" for the value "us". Array order
						// decides ties.
						if (!string.IsNullOrEmpty(stateSpritePair.sprite) && stateSpritePair.state.Contains(stateName))
						{
							spriteName = stateSpritePair.sprite;
							break;
						}
					}
				}
				// When no pair matches, the sprite keeps whatever it showed before.
				if (!string.IsNullOrEmpty(spriteName))
				{
					UIHelper.SetIcon(spriteName, _target, makePixelPerfect);
					if (scaleToFit)
					{
						UIHelper.ScaleToSize(_target, (int)_originalSize.y, (int)_originalSize.x);
					}
				}
			}
		}
	}
}
