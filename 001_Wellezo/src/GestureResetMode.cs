/// <summary>
/// Specifies when a gesture should reset its state to 'Ready' (resets
/// internal gesture recognizer data structures, clear targets, etc).
/// note for troubleshooting: a gesture will reset its number of tracked touches on touch up, not on reset.
/// </summary>
public enum GestureResetMode
{
	/// <summary>
	/// Gesture manages its own reset scheduling.
	/// </summary>
	Default = 0,
	
	/// <summary>
	/// Gesture must reset its state at the beginning of the next frame.
	/// </summary>
	NextFrame = 1,
	
	/// <summary>
	/// Gesture must wait for all touches to stop before resetting its state.
	/// </summary>
	EndOfTouchSequence = 2,
}
