using System.Collections.Generic;

namespace Wellezo.Payments.IAP
{
	/// <summary>What the purchase package starts with: the game's catalog of products.</summary>
	public class InAppPurchaseSettings
	{
		public InAppPurchaseSettings(List<Impl.CatalogProduct> catalogProducts)
		{
			CatalogProducts = catalogProducts;
		}

		public List<Impl.CatalogProduct> CatalogProducts { get; private set; }
	}
}
