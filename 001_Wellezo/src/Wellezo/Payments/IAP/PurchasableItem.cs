namespace Wellezo.Payments.IAP
{
	/// <summary>
	/// A product the player can buy: the catalog's product code and the store's product id, with
	/// the name and the price the store shows.
	/// </summary>
	public class PurchasableItem
	{
		public PurchasableItem(Impl.CatalogProduct catalogProduct, Impl.StoreProduct storeProduct)
		{
			ProductCode = catalogProduct.ProductCode;
			ProductId = storeProduct.ProductId;
			Name = storeProduct.Name;
			DisplayPrice = storeProduct.DisplayPrice;
			PriceAmount = storeProduct.PriceAmount;
			Currency = storeProduct.Currency;
		}

		public string ProductCode { get; private set; }

		public string ProductId { get; private set; }

		public string Name { get; private set; }

		public string DisplayPrice { get; private set; }

		public decimal PriceAmount { get; private set; }

		public string Currency { get; private set; }

		public override string ToString()
		{
			return ProductCode + " (" + ProductId + ") " + DisplayPrice;
		}
	}
}
