using System.Linq;
using Legacy.Wellezo.Dravalin;

/// <summary>
/// The message-of-the-day card of a buy page pack: its card shows the pack its data names, or, for
/// a starter pack, the pack of the escalating starter offer the player is offered now; its buy
/// button buys that pack from the store, and the card goes once the pack is bought.
/// </summary>
public class BuyPageCardMOTD : ViewModelBase, IMotdData
{
	public InAppPurchaseCell card;

	public ProtoMotd MotdData { get; set; }

	public MotdMainDialog MotdMainDialog { get; set; }

	public void Start()
	{
		ProtoInAppPurchase pack = MotdData == null ? null : SVProtoDatabase.GetDataByTypeAndId<ProtoInAppPurchase>(MotdData.getCardDataProtoIds().FirstOrDefault());
		if (pack != null && pack.cardType == IAPCardType.StarterPack)
		{
			pack = IAPDynamicStarterPack.Instance.GetCurrentStarterPack();
		}
		if (pack != null)
		{
			card.Show(pack);
		}
		GameMECOManager.PurchaseSuccessful += OnPurchaseSuccessful;
		Initialize(null);
	}

	protected override void OnDestroy()
	{
		GameMECOManager.PurchaseSuccessful -= OnPurchaseSuccessful;
		base.OnDestroy();
	}

	/// <summary>Buys the card's pack; the store grants it once paid.</summary>
	public void OnBuyClick()
	{
		if (card.Data != null)
		{
			GameMECOManager.Singleton.PurchaseItem(card.Data, 0, MotdData.id);
		}
	}

	private void OnPurchaseSuccessful(string itemCode, ProtoInAppPurchase iap)
	{
		if (card.Data != null && itemCode == card.Data.itemCode && MotdMainDialog != null)
		{
			MotdMainDialog.DismissCardNow(this);
		}
	}
}
