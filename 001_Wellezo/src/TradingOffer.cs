using System.Collections.Generic;
using Legacy.Wellezo.Dravalin;

/// <summary>
/// One offer on the trading market: the seller's amount of an item for a price in coins, its
/// state at the auction service (open, sold and waiting for the seller, rewarded, deleted) and its
/// buyer. Saved as the auction service keeps it.
/// </summary>
public class TradingOffer
{
	/// <summary>The offer's states, in the auction service's numbers.</summary>
	public enum State
	{
		OPEN = 0,
		CLOSED = 1,
		DENIED = 2,
		REWARDED = 3,
		DELETED = 4
	}

	public string id;
	public string sellerZid;
	public string buyerZid;
	public string itemId;
	public int amount;
	public int price;
	public State state;
	public long advertiseEndTime;
	public bool watched;

	public bool IsAdvertised
	{
		get { return advertiseEndTime > SVTime.CurrentUnix(); }
	}

	public bool IsSold
	{
		get { return state == State.CLOSED && !string.IsNullOrEmpty(buyerZid); }
	}

	public bool IsRewarded
	{
		get { return state == State.REWARDED; }
	}

	public bool IsDeleted
	{
		get { return state == State.DELETED; }
	}

	public static TradingOffer CreateOffer(string offerId, Dictionary<string, object> data)
	{
		var offer = new TradingOffer { id = offerId };
		offer.Load(data);
		return offer;
	}

	/// <summary>The player moves the offer to the state; closing it as someone else buys it.</summary>
	public void UpdateState(string playerId, State newState)
	{
		if (newState == State.CLOSED && playerId != sellerZid)
		{
			buyerZid = playerId;
		}
		state = newState;
	}

	public Dictionary<string, object> Save()
	{
		return new Dictionary<string, object>
		{
			{ TradingService.ZOOM_MARKET_ID_KEY, id },
			{ "ownerId", sellerZid },
			{ TradingService.ZOOM_STATE_KEY, (int)state },
			{ TradingService.ZOOM_DATA_KEY, new Dictionary<string, object> { { "item", itemId }, { "amount", amount }, { TradingService.ZOOM_PRICE_ID_KEY, price } } }
		};
	}

	public void Load(Dictionary<string, object> data)
	{
		sellerZid = data.GetOrDefault("ownerId", sellerZid);
		buyerZid = data.GetOrDefault(TradingService.ZOOM_BUYER_ID_KEY, buyerZid);
		state = (State)data.GetOrDefault(TradingService.ZOOM_STATE_KEY, (int)state);
		var offerData = data.GetOrDefault<Dictionary<string, object>>(TradingService.ZOOM_DATA_KEY, null);
		if (offerData != null)
		{
			itemId = offerData.GetOrDefault("item", itemId);
			amount = offerData.GetOrDefault("amount", amount);
			price = offerData.GetOrDefault(TradingService.ZOOM_PRICE_ID_KEY, price);
		}
	}
}
