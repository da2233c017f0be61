using System.Linq;

/// <summary>The free-gift-with-purchase offer: its card in the game data names the gift.</summary>
public static class FreeGiftWithPurchase
{
	/// <summary>The item the offer's card (the first whose requirements the player meets) gives; null without one.</summary>
	public static string GetFreeGiftItem()
	{
		ProtoMotd card = SVProtoDatabase.GetDataByType<ProtoMotd>(true).Values.FirstOrDefault(m => m.cardType == MotdCardType.FreeGiftWithPurchase && m.CheckRequirements());
		return card == null ? null : card.marketItemId;
	}
}
