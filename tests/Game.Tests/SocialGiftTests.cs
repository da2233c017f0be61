/*
 * Checks how the player accepts social gifts and invite rewards that other players list on the
 * server market. Senders create listings addressed to the player, the gift manager fetches them,
 * and each one is wrapped in an inbox message. Accepting a message grants the item and closes the
 * listing with the player as buyer. Invite rewards can be gathered into a bundle that sums them.
 * Some listings are refused: items off the whitelist, amounts over the limit, forged or repeated
 * invite tags, and gifts already accepted.
 */
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SocialGiftTests : EngineTest
	{
		/// <summary>Another player lists a gift (or an invite reward, with its tag) for this player.</summary>
		static MarketItem Send(string senderId, string itemId, int quantity, string tag = null)
		{
			// The target is always this player; the sender id is stored as the owner.
			var data = new Dictionary<string, object> { { "item", itemId }, { "quantity", quantity }, { "ownerId", senderId }, { "targetPlayerId", SVGameManager.PlayerIDString } };
			if (tag != null)
			{
				// A tag turns the listing into an invite reward, and its tags list carries the one
				// tag given.
				data["tags"] = new List<object> { tag };
			}
			return SVGameManager.Instance.Server.Market.List(senderId, SVGameManager.PlayerIDString, tag == null ? "Gift" : "InviteReward", data);
		}

		static List<MarketItemInboxMessage> FetchMessages()
		{
			// The refresh comes first, so the list reflects the current listings on the server.
			SocialGiftManager.Instance.Refresh();
			return SocialGiftManager.Instance.Gifts.Select(g => new MarketItemInboxMessage(g)).ToList();
		}

		static bool? Accept(IAcceptableGiftInboxMessage message)
		{
			// The result stays null if the callback never runs during AcceptGift, so a test can
			// tell "not called" apart from false.
			bool? result = null;
			message.AcceptGift(ok => result = ok);
			return result;
		}

		[Fact]
		public void AnInboxGiftIsGrantedAndClosedOnTheServer()
		{
			Boot();
			int wheat = InventoryHelper.Currency.GetCount("wheat");
			MarketItem sent = Send("2001", "wheat", 3);

			// Waits up to 300 frames for the gift manager to fetch the listing by itself.
			Assert.True(EngineLoop.RunUntil(() => SocialGiftManager.Instance.Gifts.Count == 1, 300), "the gift was not fetched");
			var message = new MarketItemInboxMessage(SocialGiftManager.Instance.Gifts[0]);
			Assert.Equal("2001", message.SenderId);
			Assert.True(Accept(message));

			Assert.Equal(wheat + 3, InventoryHelper.Currency.GetCount("wheat"));
			// Accepting closes the listing on the server and records the player as the buyer.
			Assert.Equal("CLOSED", sent.State);
			Assert.Equal(SVGameManager.PlayerIDString, sent.BuyerId);
			Assert.False(message.IsActive);
		}

		[Fact]
		public void ABundleOfInviteGiftsSumsAndAcceptsThem()
		{
			Boot();
			int coins = InventoryHelper.Currency.GetCount("coins");
			MarketItem first = Send("2001", "coins", 20, "Invite_2001_2");
			MarketItem second = Send("2002", "coins", 30, "Invite_2002_1");
			var bundle = new BundledInvitesV2GiftInboxMessage("invitesv2");
			Assert.All(FetchMessages(), m => Assert.True(bundle.AddMessage(m)));

			// The bundle sums the two invite rewards: 20 + 30 = 50 coins.
			Assert.Equal(50, bundle.Reward.Quantity);
			Assert.Equal("Your friends reached 2 story moments!", bundle.Reason);
			Assert.True(Accept(bundle));

			Assert.Equal(coins + 50, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(new[] { "CLOSED", "CLOSED" }, new[] { first.State, second.State });
			Assert.False(bundle.IsActive);
		}

		[Fact]
		public void GiftsOffTheWhitelistOrOverItsAmountAreRefused()
		{
			Boot();
			Send("2001", "cash", 1);
			Send("2001", "wheat", 6);
			Send("2001", "egg", 2);
			Send("2001", "egg", 1);
			Send("2001", "coins", 10, "Invite_2001_1");
			Send("2001", "coins", 10);
			int cash = InventoryHelper.Currency.GetCount("cash");

			List<MarketItemInboxMessage> messages = FetchMessages();

			// Refused are cash, which is off the whitelist, 6 wheat and 2 eggs, which are over
			// their amounts, and coins sent without an invite tag. One egg and the invite-tagged
			// coins are accepted.
			Assert.Equal(new[] { false, false, false, true, true, false }, messages.Select(m => m.IsActive));
			Assert.False(Accept(messages[0]));
			Assert.Equal(cash, InventoryHelper.Currency.GetCount("cash"));
			// The refused cash gift was listed first and stays ACTIVE on the server.
			Assert.Equal("ACTIVE", SVGameManager.Instance.Server.Market.Find("1").State);
		}

		[Fact]
		public void AnAcceptedGiftIsNotGrantedTwiceEvenWhenItsCloseFailed()
		{
			SVGameManager game = Boot();
			int wheat = InventoryHelper.Currency.GetCount("wheat");
			Send("2001", "wheat", 2);
			MarketItemInboxMessage message = FetchMessages().Single();
			Assert.True(Accept(message));
			// A message that was already accepted is refused a second time.
			Assert.False(Accept(message));

			MarketItem offline = Send("2001", "wheat", 4);
			MarketItemInboxMessage unclosed = FetchMessages().Single();
			game.Server.Online = false;
			// Offline, the close fails and the accept reports false, but the next asserts show
			// that the 4 wheat was granted anyway.
			Assert.False(Accept(unclosed));
			game.Server.Online = true;
			Assert.Equal("ACTIVE", offline.State);
			// Refetched, the unclosed listing is no longer active, so it cannot be granted again.
			Assert.False(FetchMessages().Single().IsActive);

			// 2 wheat from the first gift plus 4 from the offline one: 6 in total, with nothing
			// granted twice.
			Assert.Equal(wheat + 6, InventoryHelper.Currency.GetCount("wheat"));
		}

		[Fact]
		public void InviteRewardsWithAForgedOrRepeatedTagAreRefused()
		{
			Boot();
			// Refused tags are one naming a sender other than 2001, a step of 6, and a non-numeric
			// step.
			Send("2001", "coins", 10, "Invite_2009_1");
			Send("2001", "coins", 10, "Invite_2001_6");
			Send("2001", "coins", 10, "Invite_2001_x");
			Send("2001", "coins", 10, "Invite_2001_1");
			Send("2001", "coins", 10, "Invite_2001_1");
			var bundle = new BundledInvitesV2GiftInboxMessage("invitesv2");

			// Only the first Invite_2001_1 is added; its repeat is refused.
			Assert.Equal(new[] { false, false, false, true, false }, FetchMessages().Select(m => bundle.AddMessage(m)));
		}
	}
}
