namespace Wellezo.Payments.IAP
{
	/// <summary>How the store answered a purchase.</summary>
	public enum TransactionState
	{
		Purchased,
		Cancelled,
		Failed
	}
}
