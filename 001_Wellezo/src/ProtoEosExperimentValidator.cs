/// <summary>
/// Validator attribute exposing two public constants: a comma separator and a warning flag set
/// false.
/// </summary>
public class ProtoEosExperimentValidator : DataValidatorAttribute
{
    public const char SEPARATOR = ',';
    public const bool IS_WARNING = false;

    public ProtoEosExperimentValidator() { }
}
