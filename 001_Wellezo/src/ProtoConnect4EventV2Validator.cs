/// <summary>
/// Specializes ProtoEventV2Validator, chaining explicitly to its parameterless constructor and
/// adding nothing else.
/// </summary>
public class ProtoConnect4EventV2Validator : ProtoEventV2Validator
{
    public ProtoConnect4EventV2Validator() : base() { }
}
