/// <summary>
/// Enumeration of the different states (phases) a Finger can be in while performing a
/// Gesture.
/// </summary>
public enum GestureRecognitionState
{
	/// <summary>
	/// Default Gesture state - ready to start recognizing a Gesture.
	/// </summary>
	Ready = 0,
	

	/// <summary>
	/// Recognition of the Gesture has begun.
	/// </summary>	
	Started,


	/// <summary>
	/// Performing recognition of the Gesture.
	/// </summary>	
	InProgress,


	/// <summary>
	/// Gesture recognition failed.
	/// </summary>	
	Failed,


	/// <summary>
	/// The Gesture was recognized and finished successfully.
	/// </summary>	
	Ended,


	/// <summary>
	/// Alias enumeral for Gestures meaning the same as GestureRecognitionState.Ended.
	/// Used to better express the purpose of some Gestures.
	/// </summary>	
	Recognized = Ended
}
