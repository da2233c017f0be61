using UnityEngine;
using System;
using Wellezo.Core.Util;
using Wellezo.Payments.IAP;
using Wellezo.Services;
using Wellezo.Event;


namespace Wellezo.Payments.IAP
{
	/*!
	\deprecated The coroutine-based API for IAP has been deprecated.  Please use \link{Wellezo.Payments.IAP.InAppPurchasePackageBase} \endlink instead.
	*/
	[Obsolete("The coroutine-based API for IAP has been deprecated.  Please use InAppPurchasePackageBase instead.")]
	public interface IInAppPurchasePackage : IDisposable
	{
		/// <summary>
		/// The package owns the purchaser and is IDisposable, so disposing the package is the point
		/// where its resources are released.
		/// </summary>
		IInAppPurchase InAppPurchase { get; }

		InAppPurchaseSettings Settings { get; }
	}
}
