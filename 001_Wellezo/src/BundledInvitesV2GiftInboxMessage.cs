/*
 * Groups market-item inbox messages whose item is an invite reward into one bundle. After the base
 * refresh, UpdateMessageList rebuilds a combined Reward and a key list sorted by quest id.
 * AcceptGift walks that sorted list to accept each active inner gift, and MarkOpened forwards to
 * every inner message.
 */
using System;
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.MarketV2Entity;
using Legacy.Wellezo.Dravalin.ZLocalization;

public class BundledInvitesV2GiftInboxMessage : BundledInboxMessage, IAcceptableGiftInboxMessage
{
	/// <summary>
	/// Inner-message keys sorted by CompareMessageKeys; AcceptGift accepts gifts in this order.
	/// </summary>
	private List<string> _orderedMessageKeys = new List<string>();

	public BundledInvitesV2GiftInboxMessage(string bundleId)
		: base(bundleId)
	{
	}

	public string Reason
	{
		get
		{
			return ZLoc.T2("Dialogs", "SocialCenter_InvitesV2Gift_Description", "num", _innerMessages.Count, "moment", ZLoc.TK("Dialogs", "SocialCenter_StoryMoment", string.Empty, _innerMessages.Count));
		}
	}

	public ItemReward Reward { get; private set; }

	public override bool CanAddMessage(BaseInboxMessage message)
	{
		return base.CanAddMessage(message) && message is MarketItemInboxMessage && (message as MarketItemInboxMessage).MarketItem is MarketV2EntityInviteReward;
	}

	protected override void UpdateMessageList()
	{
		base.UpdateMessageList();
		if (_innerMessages.Count == 0)
		{
			Reward = null;
		}
		else
		{
			// The item id comes from BaseMessage's reward, and the quantity is summed over all
			// inner rewards; for example, inner quantities 2 and 3 give 5.
			ItemReward reward = (BaseMessage as MarketItemInboxMessage).Reward;
			if (reward != null)
			{
				Reward = new ItemReward(reward.ItemId, 0, 0);
				foreach (BaseInboxMessage value in _innerMessages.Values)
				{
					ItemReward reward2 = (value as MarketItemInboxMessage).Reward;
					if (reward2 != null)
					{
						Reward.Quantity += reward2.Quantity;
					}
				}
			}
			_orderedMessageKeys = new List<string>(_innerMessages.Keys);
			_orderedMessageKeys.Sort(CompareMessageKeys);
		}
	}

	/// <summary>
	/// Messages with no invite reward sort first; the rest sort by ascending quest id.
	/// </summary>
	private int CompareMessageKeys(string key1, string key2)
	{
		MarketV2EntityInviteReward inviteRewardFromMessage = GetInviteRewardFromMessage(_innerMessages.GetOrDefault(key1));
		MarketV2EntityInviteReward inviteRewardFromMessage2 = GetInviteRewardFromMessage(_innerMessages.GetOrDefault(key2));
		if (inviteRewardFromMessage == null && inviteRewardFromMessage2 == null)
		{
			return 0;
		}
		if (inviteRewardFromMessage == null && inviteRewardFromMessage2 != null)
		{
			return -1;
		}
		if (inviteRewardFromMessage != null && inviteRewardFromMessage2 == null)
		{
			return 1;
		}
		return inviteRewardFromMessage.GetQuestId() - inviteRewardFromMessage2.GetQuestId();
	}

	private MarketV2EntityInviteReward GetInviteRewardFromMessage(BaseInboxMessage message)
	{
		return (message as MarketItemInboxMessage).MarketItem as MarketV2EntityInviteReward;
	}

	public void AcceptGift(Action<bool> callback = null)
	{
		if (IsActive)
		{
			// Starts at 1 as a guard so the callback cannot fire while the loop is still
			// registering gifts; the last finished(true) releases it. For example, two active
			// gifts raise it to 3, and the callback runs once after both complete.
			int inflight = 1;
			Action<bool> finished = delegate
			{
				inflight--;
				if (inflight <= 0 && callback != null)
				{
					// Reports true whatever results the inner gifts passed.
					callback(true);
				}
			};
			for (int i = 0; i < _orderedMessageKeys.Count; i++)
			{
				IAcceptableGiftInboxMessage acceptableGiftInboxMessage = _innerMessages.GetOrDefault(_orderedMessageKeys[i]) as IAcceptableGiftInboxMessage;
				if (acceptableGiftInboxMessage != null && (acceptableGiftInboxMessage as BaseInboxMessage).IsActive)
				{
					inflight++;
					acceptableGiftInboxMessage.AcceptGift(finished);
				}
			}
			finished(true);
		}
	}

	public override void MarkOpened()
	{
		base.MarkOpened();
		foreach (BaseInboxMessage value in _innerMessages.Values)
		{
			value.MarkOpened();
		}
	}
}
