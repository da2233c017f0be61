namespace Legacy.Wellezo.Dravalin.MarketV2Model
{
	/// <summary>What a market item holds; its name is the item's type on the market service.</summary>
	public enum MarketV2EntityType
	{
		Gift,
		InviteReward,
		Boost,
		CruiseShipOrder,
		CruiseShipQuest
	}
}
