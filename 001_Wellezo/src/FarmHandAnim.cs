/// <summary>
/// Farm hand animations with IDLE explicitly 0, then 1 and 2.
/// </summary>
public enum FarmHandAnim
{
	IDLE = 0,
	BALANCE_ON_FINGER,
	READY_EXPLORE
}
