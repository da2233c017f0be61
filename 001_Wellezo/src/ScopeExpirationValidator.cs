/// <summary>
/// Tests if the json asset is in a content scope that has expired (deprecated)
/// <para>
/// Test Category: Static
/// </para>@Tags Validation
/// </summary>
public class ScopeExpirationValidator : DataValidatorAttribute
{
	/// <summary>
	/// Marker for checking whether a JSON asset belongs to an expired scope.
	/// </summary>
	public ScopeExpirationValidator()
	{
	}

	public ScopeExpirationValidator(DataValidatorProblemSeverity severity, bool required) : base(severity, required)
	{
	}
}
