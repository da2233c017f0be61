/// <summary>
/// Relays trading events to whatever handlers other code has attached. Public static delegate
/// fields hold the subscribers, and each Send method invokes its field only when it is non-null, so
/// raising an event with no listener does nothing. Clear nulls most of these fields, dropping the
/// handlers attached to them.
/// </summary>
public static class TradingNotifications
{
	public delegate void OnTradingOfferBuy(TradingOffer offer);

	public delegate void OnTradingOfferDelete(TradingOffer offer);

	public delegate void OnTradingOfferCollect(TradingOffer offer);

	public delegate void OnTradingOfferCreateFailure(TradingOffer offer);

	public delegate void SyncedOffersNotification();

	public delegate void ServiceStartedNotification();

	/// <summary>
	/// These are plain public fields rather than events, so any code can add, replace or invoke
	/// handlers directly; assigning with = instead of += drops earlier subscribers.
	/// </summary>
	public static TradingNotifications.OnTradingOfferBuy BuyNotification;

	public static TradingNotifications.OnTradingOfferDelete DeleteNotification;

	public static TradingNotifications.OnTradingOfferCollect CollectNotification;

	public static TradingNotifications.OnTradingOfferCreateFailure CreateFailureNotification;

	public static TradingNotifications.SyncedOffersNotification SyncedNotification;

	public static TradingNotifications.SyncedOffersNotification StartedNotification;

	public static void SendBuyNotification(TradingOffer offer)
	{
		// The null check is needed because invoking a null delegate throws NullReferenceException;
		// a multicast delegate runs its handlers in the order they were added.
		if (TradingNotifications.BuyNotification != null)
		{
			TradingNotifications.BuyNotification(offer);
		}
	}

	public static void SendDeleteNotification(TradingOffer offer)
	{
		if (TradingNotifications.DeleteNotification != null)
		{
			TradingNotifications.DeleteNotification(offer);
		}
	}

	public static void SendCollectNotification(TradingOffer offer)
	{
		if (TradingNotifications.CollectNotification != null)
		{
			TradingNotifications.CollectNotification(offer);
		}
	}

	public static void SendCreateFailureNotification(TradingOffer offer)
	{
		if (TradingNotifications.CreateFailureNotification != null)
		{
			TradingNotifications.CreateFailureNotification(offer);
		}
	}

	/// <summary>
	/// This follows the same pattern for notifications that carry no offer.
	/// </summary>
	public static void SendSyncedNotification()
	{
		if (TradingNotifications.SyncedNotification != null)
		{
			TradingNotifications.SyncedNotification();
		}
	}

	public static void SendStartedNotification()
	{
		if (TradingNotifications.StartedNotification != null)
		{
			TradingNotifications.StartedNotification();
		}
	}

	/// <summary>
	/// Afterwards the matching Send methods do nothing until handlers are attached again.
	/// </summary>
	public static void Clear()
	{
		TradingNotifications.BuyNotification = null;
		TradingNotifications.DeleteNotification = null;
		TradingNotifications.CollectNotification = null;
		TradingNotifications.CreateFailureNotification = null;
		TradingNotifications.SyncedNotification = null;
	}
}
