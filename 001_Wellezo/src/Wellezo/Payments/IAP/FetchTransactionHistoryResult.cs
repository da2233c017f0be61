/*
 * Wraps a transaction history in a Result that this constructor leaves without an error, and gives
 * it to callers read-only.
 */
using System.Collections.ObjectModel;
using Wellezo.Core.Util;

namespace Wellezo.Payments.IAP
{
	/// <summary>The transactions of the player's purchases.</summary>
	public class FetchTransactionHistoryResult : Result
	{
		public FetchTransactionHistoryResult(ReadOnlyCollection<Transaction> transactions)
		{
			Transactions = transactions;
		}

		public ReadOnlyCollection<Transaction> Transactions { get; private set; }
	}
}
