using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The board's camera: it looks at the ground from its distance along its view, and pans (by game
/// time) to focus on a location or by a move.
/// </summary>
public class SVRtsCameraController : MonoBehaviour
{
	private Coroutine _pan;
	private bool _touchDisabled;

	public static SVRtsCameraController Instance { get; private set; }

	public bool IsPanning { get { return _pan != null; } }

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>Puts the camera over the location at once, at its current distance.</summary>
	public void SetPosition(Vector3 location)
	{
		StopPan();
		transform.position = location - transform.forward * Distance(location);
	}

	/// <summary>
	/// Pans over duration seconds to look at the location from distance (its current distance when 0
	/// or less), then calls onComplete. A pan under way is replaced when interrupt is set, else the
	/// request is dropped; disableTouch blocks the UI's touches during the pan; instant jumps there.
	/// </summary>
	public void FocusAtLocation(Vector3 location, float distance, float duration, bool interrupt, Action onComplete, bool disableTouch, bool instant)
	{
		if (IsPanning && !interrupt)
		{
			return;
		}
		StopPan();
		Vector3 target = location - transform.forward * (distance > 0f ? distance : Distance(location));
		if (instant || duration <= 0f)
		{
			transform.position = target;
			onComplete?.Invoke();
			return;
		}
		if (disableTouch)
		{
			_touchDisabled = true;
			SVUIManager.DisableUITouch();
		}
		_pan = StartCoroutine(Pan(target, duration, onComplete));
	}

	public static void FocusCameraAt(Vector3 location, float distance, Action onComplete, float duration = 1f, bool disableTouch = false)
	{
		Instance.FocusAtLocation(location, distance, duration, true, onComplete, disableTouch, false);
	}

	/// <summary>Pans the camera by the move over the seconds.</summary>
	public static void ManualMove(Vector3 move, float seconds)
	{
		Instance.StopPan();
		Instance._pan = Instance.StartCoroutine(Instance.Pan(Instance.transform.position + move, seconds, null));
	}

	/// <summary>How far the camera is from the location along its view.</summary>
	private float Distance(Vector3 location)
	{
		return Vector3.Dot(location - transform.position, transform.forward);
	}

	private void StopPan()
	{
		if (_pan != null)
		{
			StopCoroutine(_pan);
			_pan = null;
		}
		if (_touchDisabled)
		{
			_touchDisabled = false;
			SVUIManager.EnableUITouch();
		}
	}

	private IEnumerator Pan(Vector3 target, float duration, Action onComplete)
	{
		Vector3 start = transform.position;
		for (float time = 0f; time < duration; time += Time.deltaTime)
		{
			transform.position = Vector3.Lerp(start, target, time / duration);
			yield return null;
		}
		transform.position = target;
		_pan = null;
		StopPan();
		onComplete?.Invoke();
	}
}
