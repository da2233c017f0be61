using Wellezo.Core.Util;

namespace Wellezo.Payments.IAP
{
	/// <summary>The result of fetching the purchasable items from the catalog and the store.</summary>
	public class FetchProductsResult : Result<FetchProductsError>
	{
		public FetchProductsResult()
		{
		}

		public FetchProductsResult(FetchProductsError error, string message = null, ErrorInfo innerError = null)
			: base(new ErrorInfo<FetchProductsError>(error, message, innerError))
		{
		}
	}
}
