namespace Wellezo.Payments.IAP
{
	/// <summary>A request for the transactions of the player's purchases.</summary>
	public class TransactionHistoryRequest
	{
	}
}
