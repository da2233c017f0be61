using System.Collections.Generic;

/// <summary>An order a merchant offers: the items the player hands over for it.</summary>
public class MerchantOffer
{
	public string merchantId;

	public List<MerchantOfferItem> items = new List<MerchantOfferItem>();

	/// <summary>Whether the player holds every item the offer asks for.</summary>
	public bool check()
	{
		return items.Count > 0 && items.TrueForAll(item => InventoryHelper.Currency.GetCount(item.itemId) >= item.amount);
	}
}
