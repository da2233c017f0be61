using System;
using Legacy.Wellezo.Dravalin.MarketV2Entity;
using Legacy.Wellezo.Dravalin.ZLocalization;

/// <summary>
/// A gift in the inbox that another player sent through the market: accepting it grants its item
/// and closes it on the market.
/// </summary>
public class MarketItemInboxMessage : BaseInboxMessage, IAcceptableGiftInboxMessage
{
	public MarketItemInboxMessage(MarketV2EntitySocial marketItem)
	{
		MarketItem = marketItem;
		Reward = new ItemReward(marketItem.ItemId, marketItem.Amount);
	}

	public MarketV2EntitySocial MarketItem { get; private set; }

	public ItemReward Reward { get; private set; }

	public string Reason
	{
		get { return ZLoc.T2("Dialogs", "SocialCenter_Gift_Description", "amount", MarketItem.Amount, "item", MarketItem.ItemId); }
	}

	/// <summary>Grants and closes the gift while it is active; the callback hears whether it closed.</summary>
	public void AcceptGift(Action<bool> callback = null)
	{
		if (!IsActive)
		{
			if (callback != null)
			{
				callback(false);
			}
			return;
		}
		MarketItem.GrantAndClose(delegate(MarketV2EntitySocial closed)
		{
			if (callback != null)
			{
				callback(closed != null);
			}
		});
	}

	public override Friend Sender
	{
		get { return SocialManager.Instance.GetFriendByPID(SenderId, false); }
	}

	public override string SenderId
	{
		get { return MarketItem.OwnerId; }
	}

	public override bool IsActive
	{
		get { return MarketItem.IsActive(); }
	}

	public override string MessageId
	{
		get { return "market_" + MarketItem.ParentItem.MarketId; }
	}

	public override int Priority
	{
		get { return 1; }
	}

	public override string GenericIdentifier
	{
		get { return "gift_" + MarketItem.ItemId; }
	}
}
