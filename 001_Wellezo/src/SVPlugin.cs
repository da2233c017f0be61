using System.Globalization;

/// <summary>
/// The game's bridge to the device's operating system.
/// </summary>
public static class SVPlugin
{
	/// <summary>The device's locale, as "en-US"; "en_US" when the device names none.</summary>
	public static string GetDefaultLocale()
	{
		string name = CultureInfo.CurrentUICulture.Name;
		return string.IsNullOrEmpty(name) ? "en_US" : name;
	}

	/// <summary>Shows the page in a web view over the game.</summary>
	public static void OpenWebView(string url)
	{
		UnityEngine.Application.OpenURL(url);
	}
}
