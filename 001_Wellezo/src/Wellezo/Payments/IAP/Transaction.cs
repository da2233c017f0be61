namespace Wellezo.Payments.IAP
{
	/// <summary>
	/// The store's record of one purchase: its id, the product, and whether it was paid. A paid
	/// transaction stays open at the store until the game finishes it.
	/// </summary>
	public class Transaction
	{
		public Transaction(string transactionId, string productId, TransactionState state)
		{
			TransactionId = transactionId;
			ProductId = productId;
			State = state;
		}

		public string TransactionId { get; private set; }

		public string ProductId { get; private set; }

		public TransactionState State { get; private set; }

		/// <summary>The request the purchase was made with, when it was made in this session.</summary>
		public PurchaseRequest PurchaseRequest { get; set; }

		public override string ToString()
		{
			return TransactionId + " " + ProductId + " " + State;
		}
	}
}
