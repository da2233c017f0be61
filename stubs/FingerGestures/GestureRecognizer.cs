// Stand-in for the FingerGestures library's gesture recognizers: a recognizer follows the first
// finger, starts its gesture when the finger goes down, asks OnRecognize each frame for the
// gesture's next state, and raises OnGesture as its subclass decides. TapRecognizer and
// DragRecognizer are the library's tap and drag (see FingerGestures.cs).
using System;
using UnityEngine;

public abstract class GestureRecognizer<T> : MonoBehaviour where T : Gesture, new()
{
	/// <summary>How far (in pixels) a finger moves before it is no longer a tap and becomes a drag.</summary>
	public float MoveTolerance = 10f;

	private T _gesture;
	private bool _tracking;

	public event Action<T> OnGesture;

	protected virtual void Start()
	{
		_gesture = new T { StateChanged = OnStateChanged };
		FingerGestures.Instance.Register(UpdateGesture);
	}

	private void UpdateGesture()
	{
		FingerGestures.Finger finger = FingerGestures.GetFinger(0);
		if (_gesture.State == GestureRecognitionState.Ended || _gesture.State == GestureRecognitionState.Failed)
		{
			if (finger.IsDown)
			{
				return;
			}
			Reset(_gesture);
			_tracking = false;
		}
		if (!_tracking)
		{
			if (!finger.IsDown || finger.WasDown)
			{
				return;
			}
			_tracking = true;
			_gesture.Finger = finger;
			_gesture.StartPosition = _gesture.Position = finger.Position;
		}
		_gesture.Position = finger.Position;
		GestureRecognitionState next = OnRecognize(_gesture, finger);
		if (next != _gesture.State || next == GestureRecognitionState.InProgress)
		{
			_gesture.State = next;
		}
	}

	/// <summary>The gesture's next state from the finger, called each frame from the finger going down.</summary>
	protected abstract GestureRecognitionState OnRecognize(T gesture, FingerGestures.Finger finger);

	protected virtual void Reset(T gesture)
	{
		gesture.State = GestureRecognitionState.Ready;
	}

	protected virtual void OnStateChanged(Gesture sender)
	{
	}

	protected void RaiseEvent(T gesture)
	{
		OnGesture?.Invoke(gesture);
	}
}

public class TapRecognizer : DiscreteGestureRecognizer<TapGesture>
{
	protected override GestureRecognitionState OnRecognize(TapGesture gesture, FingerGestures.Finger finger)
	{
		if (finger.DistanceFromStart > MoveTolerance)
		{
			return GestureRecognitionState.Failed;
		}
		return finger.IsDown ? GestureRecognitionState.InProgress : GestureRecognitionState.Ended;
	}
}

public class DragRecognizer : ContinuousGestureRecognizer<DragGesture>
{
	protected override GestureRecognitionState OnRecognize(DragGesture gesture, FingerGestures.Finger finger)
	{
		gesture.DeltaMove = finger.Position - finger.PreviousPosition;
		if (!finger.IsDown)
		{
			return gesture.State == GestureRecognitionState.Ready ? GestureRecognitionState.Failed : GestureRecognitionState.Ended;
		}
		if (gesture.State == GestureRecognitionState.Ready)
		{
			return finger.DistanceFromStart > MoveTolerance ? GestureRecognitionState.Started : GestureRecognitionState.Ready;
		}
		return GestureRecognitionState.InProgress;
	}
}

/// <summary>The library's base of the finger event detectors, which raise FingerEvents.</summary>
public abstract class FingerEventDetector : MonoBehaviour
{
}
