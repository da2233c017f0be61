/// <summary>
/// Forager hire options with explicit values 0 to 2, TrialHire first.
/// </summary>
public enum HirableForagerHireOptionState
{
	TrialHire = 0,
	RegularHire = 1,
	DiscountRehire = 2
}
