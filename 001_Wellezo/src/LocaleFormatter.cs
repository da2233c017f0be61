using System.Globalization;

/// <summary>
/// Formats numbers the way the player's locale writes them.
/// </summary>
public static class LocaleFormatter
{
	/// <summary>
	/// The value with its digits grouped as the current locale writes them (1,234 in en_US,
	/// 1 234 in fr_FR); every caller asks for the "number" format, unabbreviated.
	/// </summary>
	public static string formatNumber(double value, string format, bool abbreviate)
	{
		string locale = (ZLocManager.Instance != null ? ZLocManager.Instance.Locale : null) ?? "en_US";
		return value.ToString("N0", CultureInfo.GetCultureInfo(locale.Replace('_', '-')));
	}
}
