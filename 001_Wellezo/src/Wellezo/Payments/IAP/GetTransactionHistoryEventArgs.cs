using System;

namespace Wellezo.Payments.IAP
{
	/// <summary>The deprecated coroutine API fetched the transaction history.</summary>
	public class GetTransactionHistoryEventArgs : EventArgs
	{
	}
}
