/// <summary>
/// Derives from ProtoInventoryItemValidator, forwarding to its parameterless constructor without
/// adding other members.
/// </summary>
public class ProtoInventoryItemValidator_Game : ProtoInventoryItemValidator
{
    public ProtoInventoryItemValidator_Game() : base() { }
}
