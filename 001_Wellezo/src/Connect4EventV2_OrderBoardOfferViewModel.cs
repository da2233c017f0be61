using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.ZLocalization;

/// <summary>
/// A cell of the Connect4 order board: one order, the items it asks for and what it pays. Filling
/// it takes the items, and is refused while the player holds fewer than the order asks for; its
/// buy-through pays the premium currency for the items missing and fills it. A done order does
/// neither again.
/// </summary>
public class Connect4EventV2_OrderBoardOfferViewModel : ViewModelBase
{
	private Connect4EventV2Manager.EventContext _eventContext;
	private Connect4Offer _offer;

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		if (models.Length == 2)
		{
			_eventContext = models[0] as Connect4EventV2Manager.EventContext;
			_offer = models[1] as Connect4Offer;
		}
		base.Initialize(parent, models);
	}

	public string getItemId
	{
		get { return _offer == null ? string.Empty : _offer.ItemId; }
	}

	public string getItemIcon
	{
		get { return _offer == null || _offer.Item == null ? string.Empty : _offer.Item.Icon; }
	}

	public int getAmount
	{
		get { return _offer == null ? 0 : _offer.Amount; }
	}

	public int getPoints
	{
		get { return _offer == null ? 0 : _offer.Points; }
	}

	/// <summary>Still to be filled: neither done nor disabled.</summary>
	public bool isOpen
	{
		get { return _offer != null && _offer.State == Connect4OfferState.Incomplete; }
	}

	public bool hasItems
	{
		get { return _offer != null && InventoryHelper.Currency.GetCount(_offer.ItemId) >= _offer.Amount; }
	}

	/// <summary>The premium currency that buys the items the player lacks for the order.</summary>
	public int getBuyThroughCost
	{
		get { return _offer == null ? 0 : InventoryHelper.GetRemainingItemsCost(new[] { new KeyValuePair<string, int>(_offer.ItemId, _offer.Amount) }, InventoryHelper.Currency); }
	}

	/// <summary>Fills the order with the player's items; without enough of them a toaster says so.</summary>
	public void Fill()
	{
		if (!isOpen)
		{
			return;
		}
		if (!hasItems)
		{
			ToasterHelper.ShowInfoToaster(ZLoc.T("Dialogs", "Bingo_Order_NeedItems"));
			return;
		}
		Connect4EventV2PurchaseManager.SellOffer(_eventContext, _offer, transform.position, _offer.Points, false);
		NotifyAllPropertiesChanged();
	}

	/// <summary>Pays for the items missing and fills the order.</summary>
	public void BuyThrough()
	{
		if (!isOpen)
		{
			return;
		}
		Connect4EventV2PurchaseManager.BuyThroughOffer(_eventContext, _offer, transform.position, getBuyThroughCost, _offer.Points, false);
	}
}
