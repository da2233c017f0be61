using System;

namespace Wellezo.Payments.IAP
{
	/// <summary>The deprecated coroutine API fetched the products.</summary>
	public class GetProductsEventArgs : EventArgs
	{
	}
}
