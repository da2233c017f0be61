/// <summary>
/// <para>This attribute tests if the given resource path string attribute is valid.</para>
///  
/// <para>Since Resources.Acquire can fail in a runtime scenario due to the resource Path not being valid
/// any additional path (relative to any part of the Unity data) validation should be done with this
/// attribute.</para>
/// @Tags Validation
/// </summary>
public class ResourcePathValidator : DataValidatorAttribute
{
    public readonly DataValidatorProblemSeverity Severity;

    /// <summary>
    /// Invalid paths are reported as warnings unless a severity is given.
    /// </summary>
    public ResourcePathValidator()
    {
        Severity = DataValidatorProblemSeverity.Warning;
    }

    public ResourcePathValidator(DataValidatorProblemSeverity severity)
    {
        Severity = severity;
    }
}
