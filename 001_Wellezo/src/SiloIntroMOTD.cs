/*
 * Handles an intro panel's buttons: close shuts the main dialog, or this object if none is set,
 * and purchase does that, then opens the market on a fixed item.
 */
using UnityEngine;

public class SiloIntroMOTD : MonoBehaviour, IMotdData
{
	public ProtoMotd MotdData { get; set; } 

	public MotdMainDialog MotdMainDialog { get; set; }

	void OnPurchaseClick()
	{
		CloseAndOpenMarket();
	}

	void OnCloseClick()
	{
		ClosePanel();
	}

	void CloseAndOpenMarket()
	{
		ClosePanel();
		Market.OpenDialog("Silo_01");
	}

	public void ClosePanel()
	{
		if (MotdMainDialog != null)
		{
			SVUIManager.Instance.CloseDialog(MotdMainDialog.gameObject, false);
		}
		else
		{
			SVUIManager.Instance.CloseDialog(gameObject, false);
		}
	}
}
