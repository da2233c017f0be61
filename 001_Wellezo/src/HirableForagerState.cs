/// <summary>
/// Forager cycle states, explicitly valued 0 to 6, ending at Cooldown.
/// </summary>
public enum HirableForagerState
{
	ReadyToHire = 0,
	ReadyToSearch = 1,
	Searching = 2,
	SearchComplete = 3,
	Gathering = 4,
	GatherComplete = 5,
	Cooldown = 6
}
