/// <summary>
/// DataValidatorAttribute subclass whose only declared member is an empty parameterless
/// constructor.
/// </summary>
public class ProtoEventBoardEventValidator : DataValidatorAttribute
{
    public ProtoEventBoardEventValidator() { }
}
