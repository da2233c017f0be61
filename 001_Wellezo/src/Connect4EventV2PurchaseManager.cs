/*
 * Static hard-currency purchases and order sales for the event. BuyThroughActiveOfferSet pays to
 * finish the whole active board. BuyThroughOffer pays to finish one order and then hands it to
 * SellOffer. SellOffer removes the order's items, completes the order and, outside the tutorial,
 * flies out points, XP and coin rewards with stat tracking. Purchases go through
 * InventoryHelper.ConfirmCurrencyDeduction and act only inside its callback; a shortfall raises
 * the need-more-premium-currency notification instead.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Connect4EventV2PurchaseManager
{
	public const string TRACK_TOKEN_BASE = "Connect4Event.";

	private static string GetMerchantId(Connect4EventV2Manager.EventContext context)
	{
		// Example: a context ID of "abc" gives "Connect4_abc", and a null context gives
		// "Connect4_unknown".
		return "Connect4_"+ (context == null ? "unknown" : context.ID);
	}

	public static void BuyThroughActiveOfferSet(Connect4EventV2Manager.EventContext context)
	{
		// Does nothing without a context, an offer set manager or an active offer set.
		if(context == null || context.OfferSetManager == null || context.OfferSetManager.ActiveOfferSet == null)
		{
			return;
		}

		Connect4OfferSetManager offerSetManager = context.OfferSetManager;
		Connect4OfferSet offerSet = offerSetManager.ActiveOfferSet;

		SVInventory inventory = InventoryHelper.Currency;

		string buyThroughCurrency = GameProtoDatabase.GetHardCostCurrencyName();
		int buyThroughCost = offerSet.BuyThroughPrice;

		int currencyCount = inventory.GetCount(buyThroughCurrency);

		// Only the balance is checked here; the spend itself happens in the confirmation callback.
		if (currencyCount >= buyThroughCost)
		{
			InventoryHelper.ConfirmCurrencyDeduction(buyThroughCurrency, buyThroughCost, inventory, "Connect4OfferSetBuyThrough", () => 
			{
				StatManager.Instance.TrackEconomy(-buyThroughCost, buyThroughCurrency, "outflow", "event", "buy_complete", offerSet.Id, context.GetStatsGenus());
				int numFulfilled = 0;

				foreach(Connect4Offer offer in offerSet.Offers)
				{
					if(offer.State == Connect4OfferState.Fulfilled)
					{
						numFulfilled++;
					}
				}

				// Example: 10 fulfilled offers give 6 remaining orders in the tracked stat.
				int numRemainingOrders = 16 - numFulfilled;
				StatManager.Instance.TrackCount("game_actions", context.GetStatsGenus(), "buy_complete", WellezoConvert.ToStringInvariant(numRemainingOrders), WellezoConvert.ToStringInvariant(numFulfilled), context.OfferSetManager.ActiveOfferSet.Id, 1);
				inventory.Remove(buyThroughCurrency, buyThroughCost, "Connect4OfferSetBuyThrough");
				
				// Reads the manager's active set again at callback time, rather than using the
				// offerSet captured earlier.
				if(offerSetManager != null && offerSetManager.ActiveOfferSet != null)
				{
					offerSetManager.ActiveOfferSet.BuyThrough();
				}
           });			
		}
		else
		{
			SVEngineNotifications.RaiseNeedMorePremiumCurrency("events", "connect4_offersetbuythrough", buyThroughCost);
		}
	}

	public static void BuyThroughOffer(Connect4EventV2Manager.EventContext context, Connect4Offer offer, Vector3 dooberStartPosition, int payToCompleteCost, int offerPoints, bool isBoostActive)
	{
		// Vector3 is a struct, so the shifted start point (z minus 1, y plus 0.25) stays local to
		// this call and is what SellOffer receives.
		dooberStartPosition.z -= 1;
		dooberStartPosition.y += 0.25f;

		string costCurrency = GameProtoDatabase.GetHardCostCurrencyName();
		SVInventory inventory = InventoryHelper.Currency;
		if(inventory.GetCount(costCurrency) < payToCompleteCost)
		{
			SVEngineNotifications.RaiseNeedMorePremiumCurrency("merchant", TRACK_TOKEN_BASE + "Complete", payToCompleteCost);
		}
		else if(inventory.GetCount(costCurrency) >= payToCompleteCost)
		{
			InventoryHelper.ConfirmCurrencyDeduction(costCurrency, payToCompleteCost, inventory, TRACK_TOKEN_BASE + "Complete", () => 
			{
				// Currency is removed before the sale, and SellOffer is told isPayToComplete, so
				// tracking records "buy_order" and the removal source "PayToComplete".
				inventory.Remove(costCurrency, payToCompleteCost, TRACK_TOKEN_BASE + "Complete");
				StatManager.Instance.TrackEconomy(-payToCompleteCost, costCurrency, "outflow", "event", "buy_order", offer.ItemId, context.GetStatsGenus());

				SellOffer(context, offer, dooberStartPosition, offerPoints, isBoostActive, true);
            });
		}
	}

	public static void SellOffer(Connect4EventV2Manager.EventContext context, Connect4Offer offer, Vector3 dooberStartPosition, int offerPoints, bool isBoostActive, bool isPayToComplete = false)
	{
        SVSoundManager.Instance.PlaySoundEvent("sndBingoOrderComplete");
        SVInventory inventory = InventoryHelper.Currency;
		string source = isPayToComplete ? "PayToComplete" : "Sell";
		ProtoInventoryItem item = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(offer.Item.id);
		SVInventory phxInventory = InventoryHelper.Currency;
		Dictionary<string, int> totalSaleReward = new Dictionary<string, int>();
		totalSaleReward[item.id] = offer.Amount;
		// Removes at most the order's amount and never more than is held; default-fulfilled orders
		// take no items. Example: an amount of 5 with 3 held removes 3, and with 8 held removes 5.
		if (phxInventory.GetCount(item.id) > 0 && !offer.IsFulfilledByDefault())
		{
			if (phxInventory.GetCount(item.id) > totalSaleReward[item.id])
			{
				InventoryHelper.Currency.Remove(offer.ItemId, totalSaleReward[item.id], source);
			}
			else
			{
				InventoryHelper.Currency.Remove(offer.ItemId, phxInventory.GetCount(item.id), source);
			}
		}

		offer.Complete();

		int dooberIndex = 0;
		
		// In the tutorial state the order is completed, but no points, XP or coins are granted or
		// tracked.
		if(!Connect4EventV2Manager.Instance.GetStateName().Equals("Connect4EventV2TutorialState"))
		{
			string pointsItemId = context.ProtoConnect4Event.eventPointsItem;
			// The stat label is the active offer set's Id, prefixed with "boostActive_" when a
			// boost is on.
			string stat
               = isBoostActive ? "boostActive_" + context.OfferSetManager.ActiveOfferSet.Id : context.OfferSetManager.ActiveOfferSet.Id;

			// With no points item configured, the method stops here and skips all tracking and
			// doobers.
			if(string.IsNullOrEmpty(pointsItemId))
            {
                return; 
            }
			
			if(context.OfferSetManager != null && context.OfferSetManager.ActiveOfferSet != null)
			{
				//Tracking
				StatManager.Instance.TrackCount("game_actions", context.GetStatsGenus(), isPayToComplete ? "buy_order" : "sell_item", offer.ItemId, WellezoConvert.ToStringInvariant(offer.Amount), 
				stat, offer.Points);
			}

			// dooberIndex increments 0, 1, 2 across points, XP and coins, giving each doober a
			// distinct index.
			UIHelper.DooberReward(pointsItemId, offerPoints, dooberStartPosition, dooberIndex++, true, false, false, false, false, false, 0.5f, null);
			UIHelper.DooberReward("xp",        offer.XP, dooberStartPosition, dooberIndex++, true, false, false, false, false, false, 0.5f, null);

			StatManager.Instance.TrackCount("game_actions", "xp", "events", GetMerchantId(context), offer.ItemId+","+offer.Amount, WellezoConvert.ToStringInvariant(offer.XP), 1);
			StatManager.Instance.TrackEconomy(offer.CoinsBoosted, "coin", "inflow", "event", context.GetStatsGenus(), offer.ItemId, WellezoConvert.ToStringInvariant(offer.Amount));
			UIHelper.DooberReward(GameProtoDatabase.GetSoftCostCurrencyName(),offer.CoinsBoosted,  dooberStartPosition, dooberIndex++, true, false, false, false, false, false, 0.5f, null);
		}
	}
}
