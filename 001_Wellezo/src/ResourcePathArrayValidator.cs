/// <summary>
/// <para>Tests a comma separated list of resource paths to validate to Resources.Acquire</para>
/// @Tags Validation
/// </summary>
public class ResourcePathArrayValidator : DataValidatorAttribute
{
	/// <summary>
	/// Marker for comma-separated lists of resource paths.
	/// </summary>
	public ResourcePathArrayValidator()
	{ }
}
