namespace Legacy.Wellezo.Dravalin.MarketV2Model
{
	/// <summary>The state of a market item on the market service.</summary>
	public enum MarketV2ItemState
	{
		ACTIVE,
		CLOSED,
		REWARDED,
		CANCELLED
	}
}
