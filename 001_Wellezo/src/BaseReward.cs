/// <summary>
/// A reward: an amount of something, shown by its item data. CreateRewardFromProtoId makes the
/// reward that a data id stands for.
/// </summary>
public abstract class BaseReward : IViewableReward
{
	protected BaseReward(string itemId, int quantity)
	{
		ItemId = itemId;
		Quantity = quantity;
	}

	public string ItemId { get; protected set; }

	public int Quantity { get; set; }

	public IProtoItem ProtoItem
	{
		get { return SVProtoDatabase.GetDataByTypeAndId<IProtoItem>(ItemId); }
	}

	/// <summary>One of the item of that id, or null when the id is no item.</summary>
	public static BaseReward CreateRewardFromProtoId(string id)
	{
		return SVProtoDatabase.GetDataByTypeAndId<IProtoItem>(id) == null ? null : new ItemReward(id, 1);
	}
}
