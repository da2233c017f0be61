using UnityEngine;

/// <summary>
/// The dialog that asks the player to connect a network to find friends. Its connect button marks
/// it before closing it, so what follows the close knows the player chose to connect, and whether
/// the connect was the one that earns the incentive.
/// </summary>
public class FriendsConnectDialog : MonoBehaviour
{
	public bool connectButtonClicked;
	public bool incentivizedConnect;

	/// <summary>Whether the dialog offers only Facebook to connect.</summary>
	public bool onlyFacebook;
}
