/// <summary>
/// Base validator attribute for event types, declaring only an empty parameterless constructor.
/// </summary>
public class ProtoEventV2Validator : DataValidatorAttribute
{
    public ProtoEventV2Validator() { }
}
