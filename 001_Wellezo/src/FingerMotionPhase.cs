/// <summary>
/// Finger motion lifecycle: None (0), then Started, Updated and Ended in order.
/// </summary>
public enum FingerMotionPhase
{
	None,
	Started,
	Updated,
	Ended
}
