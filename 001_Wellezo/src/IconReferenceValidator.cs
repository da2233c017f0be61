/// <summary>
/// <para>Tests whether an IconData string exists in the game assets</para>
/// @Tags Validation
/// </summary>
public class IconReferenceValidator : DataValidatorAttribute
{
    public readonly DataValidatorProblemSeverity Severity;
	/// <summary>
	/// Missing icons are reported as warnings unless a severity is given.
	/// </summary>
	public IconReferenceValidator()
	{
        Severity = DataValidatorProblemSeverity.Warning;
	}

    public IconReferenceValidator(DataValidatorProblemSeverity severity)
    {
        Severity = severity;
    }
}
