/// <summary>
/// Attribute deriving from DataValidatorAttribute, whose only member is an empty parameterless
/// constructor.
/// </summary>
public class ProtoMillValidator : DataValidatorAttribute
{
    public ProtoMillValidator() { }
}
