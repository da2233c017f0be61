using UnityEngine;

/// <summary>
/// The game's settings dialog. Its player support page is the support site (its address from the
/// runtime setting PlayerSupportUrl, by default on this machine), shown in a web view; with the
/// player's details, the address names the player and the platform so support finds their game.
/// </summary>
public class GameSettingsDialog : MonoBehaviour
{
	public static void ShowPlayerSupportPage(bool withPlayerDetails)
	{
		string url = SVZRuntime.GetOrDefault("PlayerSupportUrl", "http://127.0.0.1/support");
		if (withPlayerDetails)
		{
			url += "?player=" + SVGameManager.PlayerIDString + "&platform=" + GameHelper.PlatformId;
		}
		SVPlugin.OpenWebView(url);
	}
}
