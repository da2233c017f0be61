using System;

namespace Wellezo.Payments.IAP
{
	#pragma warning disable 618
	[Obsolete("The CatalogRetryHelper enum is deprecated.  While currently still functional, the capability to change the behavior to something other than retries with delay will be removed in the future.")]
	public enum CatalogRetryHelper
	{
		RetryThreeTimesWithNoDelay,
		IndefiniteRetriesWithDelay
	}

	[Obsolete("InAppPurchaseStatus is deprecated, as it duplicates the functionality of TransactionError.")]
	public enum InAppPurchaseStatus
	{
		/// <summary>
		/// Zero and positive values are outcomes; every error code is negative, grouped by
		/// thousands per stage.
		/// </summary>
		Unknown = 0,
		Success = 1,
		Failed = 2,

		// Initialization related errors
		InitializationError		= -1000, // IAP fails to initialize
		ProductsNotFound 		= -2000,

		// Product related errors
		PurchasableItemNotFound	= -2100,

		// Tnx Flow Related Error Codes
		GetStoreProductFailure	= -3000,
	
		// Validation Error Codes
		ReceiptValidationError  = -4000,
	
		// Purchase Related Error Codes
		PurchaseError   		= -5000
	}

	[Obsolete("InitializationError is deprecated.  Initialization is now automatic.")]
	public enum InitializationError
	{
		NullSession = -1100,
		StoreInitializationFailed = -1200,
		FetchProductsFailed = -1300
	}
	#pragma warning restore 618
}
