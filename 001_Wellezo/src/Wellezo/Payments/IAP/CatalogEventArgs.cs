using System;

namespace Wellezo.Payments.IAP
{
	/// <summary>The purchasable items were updated from the catalog and the store.</summary>
	public class CatalogEventArgs : EventArgs
	{
	}
}
