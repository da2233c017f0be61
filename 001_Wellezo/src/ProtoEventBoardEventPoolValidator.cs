/// <summary>
/// Attribute type deriving from DataValidatorAttribute, with just an empty parameterless
/// constructor.
/// </summary>
public class ProtoEventBoardEventPoolValidator : DataValidatorAttribute
{
    public ProtoEventBoardEventPoolValidator() { }
}
