/// <summary>
/// int is already the default underlying type; here it is stated explicitly.
/// </summary>
public enum GesturePhase : int
{
	None	= 0,
	Begin	= 1,
	InProgress = 2,
	End	= 3,							// The gesture recognizer recognized the gesture and it's up
	Instant	= 4,							// the gesture recognizer recognized an instant gesture
}
