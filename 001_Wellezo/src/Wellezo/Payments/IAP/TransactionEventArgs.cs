/*
 * Carries one transaction the store answered to the purchaser's handlers, which read its outcome
 * from Transaction.State.
 */
using System;

namespace Wellezo.Payments.IAP
{
	/// <summary>A transaction the store answered.</summary>
	public class TransactionEventArgs : EventArgs
	{
		public TransactionEventArgs(Transaction transaction)
		{
			Transaction = transaction;
		}

		public Transaction Transaction { get; private set; }
	}
}
