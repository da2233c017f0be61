/// <summary>
/// <para>@Tags Validation</para>
/// </summary>
public class StringReferenceValidator : DataValidatorAttribute
{
	/// <summary>
	/// When omitted, maxLen defaults to 0 and optional to true.
	/// </summary>
	public StringReferenceValidator(string packageId, int maxLen = 0, bool optional = true)
	{

	}
}
