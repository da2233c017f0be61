/// <summary>
/// Layers reward interfaces: an item id with a quantity, a viewable proto item, and removable
/// rewards that report removal and granted state.
/// </summary>
public interface IReward
{
    string ItemId { get; }
    int Quantity { get; }
}
public interface IViewableReward : IReward
{
    IProtoItem ProtoItem { get; }
}
public interface IRemovableReward : IGrantableReward, IPersistableReward, IViewableReward, IReward
{
    bool Remove();
    bool IsGranted();
}
