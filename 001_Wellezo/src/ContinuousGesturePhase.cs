/// <summary>
/// Continuous gesture lifecycle: None (0), then Started, Updated and Ended in order.
/// </summary>
public enum ContinuousGesturePhase
{
    None,
    Started,
    Updated,
    Ended
}
