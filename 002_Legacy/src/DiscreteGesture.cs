/// <summary>
/// Represents a discrete gesture. Discrete gestures are gestures that have only a start state, and transition to Ended or Failed.
/// </summary>
public class DiscreteGesture : Gesture
{
}
