/// <summary>
/// Two HUD tween actions: Tween (0) and Reset (1).
/// </summary>
public enum HUDTweenAction
{
	Tween,
	Reset
}
