/// <summary>Where an obstacle is in its clearing: Ready to be cleared, Cleared (its last part is done).</summary>
public enum GeodeState
{
	Ready,
	Cleared
}
