/// <summary>A reward that is an item of the market's, granted like any item.</summary>
public class MarketItemReward : ItemReward
{
	public MarketItemReward(string itemId, int quantity) : base(itemId, quantity)
	{
	}
}
