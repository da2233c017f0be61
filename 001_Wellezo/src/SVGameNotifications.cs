using System;

/// <summary>
/// Game feature notifications: the periodic ticks that timers and checks run on, and the market,
/// storage, trading and starter pack events.
/// </summary>
public static class SVGameNotifications
{
	public static event Action PeriodicUpdate3Sec;
	public static event Action PeriodicUpdate9Sec;
	/// <summary>Once a second, for countdown labels.</summary>
	public static event Action UITimerUpdate;
	public static event Action StarterPackChanged;
	/// <summary>category id, number of items in it</summary>
	public static event Action<string, int> MarketOpen;
	public static event Action MarketClose;
	/// <summary>item id, the item, the object that asked for it</summary>
	public static event Action<string, IProtoMarketItem, object> MarketBuy;
	public static event Action<FarmStorageType> StorageUpgrade;
	public static event Action<FarmStorageType> OpenStorageUI;
	public static event Action UpgradeToasterSeen;
	/// <summary>item id, amount, whether only the alliance may buy it</summary>
	public static event Action<string, int, bool> TradingSellItem;
	/// <summary>what the player did: "view", "click" or "close"</summary>
	public static event Action<string> TradingExtraSlotsMoreInfo;

	public static void RaisePeriodicUpdate3Sec() { PeriodicUpdate3Sec?.Invoke(); }

	public static void RaisePeriodicUpdate9Sec() { PeriodicUpdate9Sec?.Invoke(); }

	public static void RaiseUITimerUpdate() { UITimerUpdate?.Invoke(); }

	public static void RaiseStarterPackChanged() { StarterPackChanged?.Invoke(); }

	public static void RaiseMarketOpen(string categoryId, int categoryItemCount) { MarketOpen?.Invoke(categoryId, categoryItemCount); }

	public static void RaiseMarketClose() { MarketClose?.Invoke(); }

	public static void RaiseMarketBuy(string itemId, IProtoMarketItem item, object sender) { MarketBuy?.Invoke(itemId, item, sender); }

	public static void RaiseStorageUpgrade(FarmStorageType type) { StorageUpgrade?.Invoke(type); }

	public static void RaiseOpenStorageUI(FarmStorageType type) { OpenStorageUI?.Invoke(type); }

	public static void RaiseTradingExtraSlotsMoreInfo(string action) { TradingExtraSlotsMoreInfo?.Invoke(action); }
}
