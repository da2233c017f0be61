/// <summary>
/// Base class for discrete gestures detectors.
/// Discrete gestures raise their event only once, when they end.
/// </summary>
/// <typeparam name="T">The specific type of DiscreteGesture recognized by this recognizer</typeparam>
public abstract class DiscreteGestureRecognizer<T> : GestureRecognizer<T> where T : DiscreteGesture, new()
{
	protected DiscreteGestureRecognizer()
	{
	}

	protected override void OnStateChanged(Gesture sender)
	{
		// let the base class do its state handling
		base.OnStateChanged(sender);

		// For discrete gestures, we want to raise the event only when the gesture has Ended
		T gesture = (T)sender;
		// Failed and every other state raise nothing, so listeners only receive completed
		// gestures.
		if (gesture.State == GestureRecognitionState.Ended)
		{
			RaiseEvent(gesture);
		}
	}
}
