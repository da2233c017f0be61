using System;
using UnityEngine;

/// <summary>
/// Tells the HUD's tweens to play or to go back: each tween listens for its type, with the
/// duration and, where given, the offset to move by.
/// </summary>
public class HUDTweenManager : MonoBehaviour
{
	public static HUDTweenManager Instance;

	public static event Action<HUDTweenType, float, Vector2?> Tween;

	public static event Action<HUDTweenType, float, Vector2?> Reset;

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void RaiseTween(HUDTweenType type, float duration, Vector2? vector)
	{
		Tween?.Invoke(type, duration, vector);
	}

	public void RaiseReset(HUDTweenType type, float duration, Vector2? vector)
	{
		Reset?.Invoke(type, duration, vector);
	}
}
