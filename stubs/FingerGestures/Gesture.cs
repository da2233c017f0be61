// Stand-in for the FingerGestures library's gesture: the state of one gesture as its recognizer
// moves it along, where it started and is, and the object under it. Setting State tells the
// recognizer (see FingerGestures.cs).
using System;
using UnityEngine;

public class Gesture
{
	private GestureRecognitionState _state = GestureRecognitionState.Ready;

	internal Action<Gesture> StateChanged;

	public GestureRecognitionState PreviousState { get; private set; }
	public Vector2 StartPosition { get; internal set; }
	public Vector2 Position { get; internal set; }
	public FingerGestures.Finger Finger { get; internal set; }

	public GestureRecognitionState State
	{
		get { return _state; }
		set
		{
			PreviousState = _state;
			_state = value;
			StateChanged?.Invoke(this);
		}
	}
}

/// <summary>A gesture that goes on over frames (a drag); its phase follows its state.</summary>
public class ContinuousGesture : Gesture
{
	public ContinuousGesturePhase Phase
	{
		get
		{
			switch (State)
			{
				case GestureRecognitionState.Started: return ContinuousGesturePhase.Started;
				case GestureRecognitionState.InProgress: return ContinuousGesturePhase.Updated;
				case GestureRecognitionState.Ended:
				case GestureRecognitionState.Failed: return ContinuousGesturePhase.Ended;
				default: return ContinuousGesturePhase.None;
			}
		}
	}
}

/// <summary>A tap: a finger down and up without moving away.</summary>
public class TapGesture : DiscreteGesture
{
}

/// <summary>A drag: a finger down that moves away from where it went down.</summary>
public class DragGesture : ContinuousGesture
{
	public Vector2 DeltaMove { get; internal set; }
}
