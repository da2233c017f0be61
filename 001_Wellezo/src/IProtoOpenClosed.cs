/// <summary>
/// Exposes one read-write expression tied to the item's open state.
/// </summary>
public interface IProtoOpenClosed {
    ProtoExpression openExpression { get; set; }
}
