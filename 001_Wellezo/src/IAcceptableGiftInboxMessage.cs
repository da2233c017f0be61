/*
 * Inbox gift with a reward and reason; AcceptGift's callback defaults to null.
 */
using System;

public interface IAcceptableGiftInboxMessage
{
	ItemReward Reward { get; }
	string Reason { get; }
	void AcceptGift(System.Action<bool> callback = null);
}
