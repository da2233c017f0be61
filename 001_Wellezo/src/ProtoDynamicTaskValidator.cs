/// <summary>
/// Derives from DataValidatorAttribute and adds only an empty parameterless constructor, nothing
/// more.
/// </summary>
public class ProtoDynamicTaskValidator : DataValidatorAttribute
{
    public ProtoDynamicTaskValidator() { }
}
