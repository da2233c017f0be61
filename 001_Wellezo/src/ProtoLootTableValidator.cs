/// <summary>
/// DataValidatorAttribute subclass declaring a single empty parameterless constructor and no other
/// members.
/// </summary>
public class ProtoLootTableValidator : DataValidatorAttribute
{
    public ProtoLootTableValidator() { }
}
