using System;

namespace Wellezo.Payments.IAP
{
	/// <summary>Purchases restored from the store (deprecated with restoring).</summary>
	public class PurchaseRestoredEventArgs : EventArgs
	{
	}
}
