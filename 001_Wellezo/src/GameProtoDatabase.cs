using System;

/// <summary>
/// The game's currencies as its data names them: the settings "HardCostCurrency" and
/// "SoftCostCurrency" hold the item ids of the premium and the common currency, and
/// "SpecialCurrencies" the comma separated ids of the event currencies.
/// </summary>
public static class GameProtoDatabase
{
	public static string GetHardCostCurrencyName()
	{
		return SVProtoDatabase.GetSetting("HardCostCurrency");
	}

	public static string GetSoftCostCurrencyName()
	{
		return SVProtoDatabase.GetSetting("SoftCostCurrency");
	}

	public static bool IsSpecialCurrency(string itemId)
	{
		ProtoSetting setting = SVProtoDatabase.GetSetting("SpecialCurrencies");
		return setting != null && Array.IndexOf(setting.GetValueArray(), itemId) >= 0;
	}
}
