using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's side of the trading market, over the auction service (TradingService): posting an
/// offer takes its items from the inventory, collecting a sold offer pays its price in coins, and
/// cancelling an open offer (or a post the service refuses) gives the items back.
/// </summary>
public class TradingManager : MonoBehaviour
{
	public static TradingManager Instance;

	public TradingService Service { get; private set; }

	public void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		Service = new TradingService();
		Service.Initialize();
	}

	private void OnDestroy()
	{
		if (Service != null)
		{
			Service.Destroy();
		}
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>The player's offers the service answered or that this session posted.</summary>
	public List<TradingOffer> MyOffers
	{
		get
		{
			List<TradingOffer> offers;
			return Service.CacheData.zidToOfferList.TryGetValue(TradingService.PlayerId, out offers) ? offers : new List<TradingOffer>();
		}
	}

	/// <summary>Posts amount of the item for price coins; null (nothing taken) when the player lacks the items.</summary>
	public TradingOffer PostOffer(string itemId, int amount, int price)
	{
		if (amount <= 0 || !InventoryHelper.Currency.Remove(itemId, amount, "trading_post"))
		{
			return null;
		}
		var offer = new TradingOffer { id = Service.GetNextOfferID(), sellerZid = TradingService.PlayerId, itemId = itemId, amount = amount, price = price };
		return Service.PostOffer(offer, null, (failed, error) => ReturnItems(failed), TradingService.STYLE_VALUE_NORMAL);
	}

	/// <summary>Asks the service for the player's offers again, to learn which were sold.</summary>
	public void RefreshMyOffers(System.Action onDone = null)
	{
		Service.FetchOffersByZid(TradingService.PlayerId, true, (zid, offers) => onDone?.Invoke());
	}

	/// <summary>Collects a sold offer of the player's: its price in coins once the service agrees; false when it is not sold.</summary>
	public bool CollectOffer(TradingOffer offer)
	{
		if (offer.sellerZid != TradingService.PlayerId || !offer.IsSold)
		{
			return false;
		}
		Service.CollectOffer(offer, (zid, offers) => InventoryHelper.Currency.Add("coins", offer.price, "trading_sale"), null);
		return true;
	}

	/// <summary>Cancels an open offer of the player's: its items come back once the service agrees; false when it is not open.</summary>
	public bool CancelOffer(TradingOffer offer)
	{
		if (offer.sellerZid != TradingService.PlayerId || offer.state != TradingOffer.State.OPEN)
		{
			return false;
		}
		Service.CancelOffer(offer, (zid, offers) => ReturnItems(offer), null);
		return true;
	}

	private bool ReturnItems(TradingOffer offer)
	{
		InventoryHelper.Currency.Add(offer.itemId, offer.amount, "trading_return");
		return true;
	}
}
