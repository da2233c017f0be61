/// <summary>
/// ProtoEventV2Validator subclass whose constructor simply forwards to the base parameterless
/// constructor.
/// </summary>
public class ProtoCraftingEventV2Validator : ProtoEventV2Validator
{
    public ProtoCraftingEventV2Validator() : base() { }
}
