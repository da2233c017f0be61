/// <summary>
/// A reward of a market item (a building or decoration bought in the market), put into the
/// player's items by its card's data id.
/// </summary>
public class MarketItemReward : ItemReward
{
	public MarketItemReward(string itemId, int quantity) : base(itemId, quantity)
	{
	}
}
