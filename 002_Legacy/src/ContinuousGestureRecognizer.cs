using UnityEngine;

/// <summary>
/// Base class for continuous gestures recognizers.
/// Continuous gestures are gestures that cycle thru the states defined in the GestureRecognitionState enum.
/// </summary>
/// <typeparam name="T">The specific type of ContinuousGesture recognized by this recognizer</typeparam>
public abstract class ContinuousGestureRecognizer<T> : GestureRecognizer<T> where T : ContinuousGesture, new()
{
	protected ContinuousGestureRecognizer()
	{
	}

	protected override void Reset( T gesture )
	{
		// call base implementation
		base.Reset( gesture );
	}

	protected override void OnStateChanged( Gesture sender )
	{
		// Let the base class do its state handling
		base.OnStateChanged(sender);

		// For continuous gestures, we want to raise the events when the gesture enters the Started state,
		// and when the gesture enters the Ended (and Failed) state(s).
		T gesture = (T)sender;

		// Only Started, Ended and Failed raise events; every other state passes silently.
		switch( gesture.State )
		{
			case GestureRecognitionState.Started:
				RaiseEvent(gesture);
				break;

			case GestureRecognitionState.Ended:
				RaiseEvent(gesture);
				break;

			case GestureRecognitionState.Failed:
				// Failing straight from Ready means the gesture never started, so no event is
				// raised.
				if(gesture.PreviousState != GestureRecognitionState.Ready)
				{
					RaiseEvent(gesture);
				}
				break;
		}
	}
}
