using System;
using AppStoreStandIn;
using Wellezo.Payments.IAP.Impl;

namespace Wellezo.Payments.IAP
{
	/// <summary>
	/// The purchase package: the purchaser over the device's store, made from the game's catalog
	/// once the services have signed in. One package runs at a time.
	/// </summary>
	public class InAppPurchasePackage : IDisposable
	{
		public static InAppPurchasePackage instance;

		public static InAppPurchasePackage Instance { get { return instance; } }

		private InAppPurchasePackage(InAppPurchaseSettings settings)
		{
			Settings = settings;
			Store = new PlatformStore(new AppStore());
			InAppPurchaser = new InAppPurchaser(Store, settings.CatalogProducts);
		}

		public InAppPurchaseSettings Settings { get; private set; }

		public PlatformStore Store { get; private set; }

		public InAppPurchaserBase InAppPurchaser { get; private set; }

		/// <summary>Starts the package with the settings, in place of any that ran before.</summary>
		public static InAppPurchasePackage Initialize(InAppPurchaseSettings settings)
		{
			if (instance != null)
			{
				instance.Dispose();
			}
			instance = new InAppPurchasePackage(settings);
			return instance;
		}

		public void Dispose()
		{
			InAppPurchaser.Dispose();
			if (instance == this)
			{
				instance = null;
			}
		}
	}
}
