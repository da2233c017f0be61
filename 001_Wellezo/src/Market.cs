using UnityEngine;

/// <summary>
/// The market dialog, where the player buys buildings, animals and decorations. OpenDialog opens
/// it at the market item whose id it is given.
/// </summary>
public class Market : MonoBehaviour
{
	public string ItemId { get; private set; }

	public static void OpenDialog(string itemId)
	{
		Market market = SVUIManager.Instance.OpenCustomDialog<Market>();
		if (market != null)
		{
			market.ItemId = itemId;
		}
	}
}
