using UnityEngine;

/// <summary>
/// The view model of the Connect4 event's order board dialog, which the event closes when the
/// score moves it on. It shows the board in play: an offer cell (a copy of offerCellPrefab under
/// offerGrid) for each of its orders, and buys the whole board through for its price, once: a
/// board already solved or bought is not bought again.
/// </summary>
public class Connect4EventV2_OrderBoardViewModel : ViewModelBase
{
	public UIGrid offerGrid;
	public GameObject offerCellPrefab;

	private Connect4EventV2Manager.EventContext _eventContext;
	private Connect4OfferSet _offerSet;

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		_eventContext = models.Length > 0 ? models[0] as Connect4EventV2Manager.EventContext : null;
		_offerSet = _eventContext == null ? null : _eventContext.OfferSetManager.ActiveOfferSet;
		base.Initialize(parent, models);
		if (offerGrid != null && offerCellPrefab != null)
		{
			foreach (Connect4Offer offer in getOffers)
			{
				NGUITools.AddChild(offerGrid.gameObject, offerCellPrefab).GetComponent<Connect4EventV2_OrderBoardOfferViewModel>().Initialize(this, _eventContext, offer);
			}
			offerGrid.Reposition();
		}
	}

	public Connect4EventV2Manager.EventContext getEventContext
	{
		get { return _eventContext; }
	}

	public Connect4Offer[] getOffers
	{
		get { return _offerSet == null ? new Connect4Offer[0] : _offerSet.Offers.ToArray(); }
	}

	public int getBuyThroughPrice
	{
		get { return _offerSet == null ? 0 : _offerSet.BuyThroughPrice; }
	}

	/// <summary>Solved by a line or bought through: nothing of the board is left to buy.</summary>
	public bool isBoardSolved
	{
		get { return _offerSet != null && (_offerSet.DidBuythrough || _offerSet.NumConnect4s > 0); }
	}

	/// <summary>Buys the board through for its hard currency price, unless it is already solved.</summary>
	public void BuyThroughBoard()
	{
		if (_offerSet == null || isBoardSolved || _eventContext.OfferSetManager.ActiveOfferSet != _offerSet)
		{
			return;
		}
		Connect4EventV2PurchaseManager.BuyThroughActiveOfferSet(_eventContext);
	}
}
