using System;
using UnityEngine;

/// <summary>A tab of a tabbed panel; OnTabDeselected is raised when it stops being the active one.</summary>
public class SVTab : MonoBehaviour
{
	private bool _isActive;

	public event Action OnTabDeselected;

	public bool IsActive
	{
		get { return _isActive; }
		set
		{
			bool wasActive = _isActive;
			_isActive = value;
			if (wasActive && !value)
			{
				OnTabDeselected?.Invoke();
			}
		}
	}
}
