/*
 * Shows a teaser for one market item. Start reads the item id from the MOTD data and fills the
 * unlock label with that item's unlock level. The purchase click closes the host dialog, then
 * opens the market on the same id, so Start must run before it.
 */
using Legacy.Wellezo.Dravalin.ZLocalization;
using UnityEngine;

public class SiloTeaseMOTD : MonoBehaviour, IMotdData
{
	public ProtoMotd MotdData { get; set; } 

	public UILabel UnlockLabel;

	public MotdMainDialog MotdMainDialog { get; set; }

	private string _itemId;

	private void Start()
	{
		if(!Application.isPlaying)
		{
			return;
		}

		// _itemId is set only when the data carries a non-empty id; otherwise it stays at its
		// default for the lookup and the market call.
		if (MotdData != null && !string.IsNullOrEmpty(MotdData.marketItemId))
		{
			_itemId = MotdData.marketItemId;
		}

		if (UnlockLabel != null)
		{
			var item = SVProtoDatabase.GetDataByTypeAndId<IProtoMarketItem>(_itemId);
			if (item != null)
			{
				UnlockLabel.text = ZLoc.T2("Dialogs", "MOTD_Silo_Teaser_Unlock", "level", item.levelUnlock);
			}
		}
	}

	void OnPurchaseClick()
	{
		if (MotdMainDialog != null)
		{
			SVUIManager.Instance.CloseDialog(MotdMainDialog.gameObject, false);
		}
		Market.OpenDialog(_itemId);
	}

	void OnCloseClick()
	{
		ClosePanel();
	}

	public void ClosePanel()
	{
		// When this object is itself an SVDialog it closes itself; otherwise it closes the hosting
		// main dialog, and does nothing if neither exists.
		var dialog = GetComponent<SVDialog>();
		if (dialog == null)
		{
			if (MotdMainDialog != null)
			{
				SVUIManager.Instance.CloseDialog(MotdMainDialog.gameObject, false);
			}
		}
		else
		{
			SVUIManager.Instance.CloseDialog(gameObject, false);
		}
	}
}
