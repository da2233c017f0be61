/*
 * Defines a coroutine-style contract for in-app purchasing: setup and lifecycle calls, product
 * lookup, purchases, transaction history and restores. Most operations return IEnumerator, so a
 * caller steps them, for example as Unity coroutines, and reads outcomes from the events and
 * properties rather than from return values. The product collections are exposed only as read-only
 * views. Every member is marked Obsolete and names InAppPurchaserBase as the replacement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Wellezo.Core.Util;
using System.Collections.ObjectModel;
using Wellezo.Payments.Iap;
using Wellezo.Iap;
using System;

namespace Wellezo.Payments.IAP
{
	/*!
	\deprecated The coroutine-based API for IAP has been deprecated.  Please use \link{Wellezo.Payments.IAP.InAppPurchaserBase} \endlink instead.
	*/
	[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
	public interface IInAppPurchase
	{
		// events
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		event EventHandler<OnReadyEventArgs> OnReady;
		/// <summary>
		/// Purchase outcomes are split across separate events (warning, completed, failed,
		/// cancelled, pending approval) that all share TransactionEventArgs, so a consumer must
		/// subscribe to each case it wants to handle.
		/// </summary>
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		event EventHandler<TransactionEventArgs> OnPurchaseWarning;
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		event EventHandler<TransactionEventArgs> OnPurchaseCompleted;
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		event EventHandler<TransactionEventArgs> OnPurchaseFailed;
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		event EventHandler<TransactionEventArgs> OnPurchaseCancelled;
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		event EventHandler<PurchaseRestoredEventArgs> OnPurchaseRestored;
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		event EventHandler<TransactionEventArgs> OnPurchasePendingApproval;
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		event EventHandler<GetProductsEventArgs> OnGetProducts;
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		event EventHandler<GetTransactionHistoryEventArgs> OnGetTransactionHistory;

		/// <summary>
		/// A read-only list of product ID strings; callers can read it but cannot add or remove
		/// entries.
		/// </summary>
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		ReadOnlyCollection<string> InvalidProductIds { get; }
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		ReadOnlyCollection<PurchasableItem> PurchasableItems { get; }
		/// <summary>
		/// Two read-only string-keyed maps to PurchasableItem, one for each kind of identifier, so
		/// an item can be looked up by either.
		/// </summary>
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		Wellezo.Core.Util.ReadOnlyDictionary<string, PurchasableItem> PurchasableItemsById { get; }
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		Wellezo.Core.Util.ReadOnlyDictionary<string, PurchasableItem> PurchasableItemsByProductId { get; }
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		bool IsInitialized { get; }

		/// <summary>
		/// Initialize hands back an enumerator rather than a result, so IsInitialized and OnReady
		/// are the members a caller can check for the outcome.
		/// </summary>
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		IEnumerator Initialize();

		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		void Destroy();

		/// <summary>
		/// OnResume and OnPause are enumerators too, so the caller must step them like the other
		/// coroutine calls.
		/// </summary>
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		IEnumerator OnResume();

		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		IEnumerator OnPause();

		/// <summary>
		/// GetProducts and GetTransactionHistory return no data directly; OnGetProducts and
		/// OnGetTransactionHistory carry the matching event arguments.
		/// </summary>
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		IEnumerator GetProducts();

		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		IEnumerator Purchase(PurchasableItem purchasableItem);

		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		IEnumerator Purchase(PurchaseRequest purchaseRequest);

		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		IEnumerator GetTransactionHistory(TransactionHistoryRequest transactionHistoryRequest);

		/// <summary>
		/// RestorePurchases and FinishTransaction return void, unlike the enumerator methods, so
		/// they are called directly instead of being stepped.
		/// </summary>
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		void RestorePurchases();
		
		[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchaserBase instead.")]
		void FinishTransaction(Transaction transaction);
	}
}
