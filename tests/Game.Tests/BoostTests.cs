/*
 * Tests activate shipped boosts by id at the server's clock and check their effects through
 * BoostManager: cost and event-point changes, and boosted loot rolls. Expiry comes from moving the
 * server's time offset, and the next engine frame notices it and raises OnBoostExpired. The
 * Restart helper checks that an active boost's effect survives a quit, reset and boot. The last
 * test buys a boost through a slot view model and checks that a second purchase without enough
 * premium currency is refused.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BoostTests : EngineTest
	{
		/// <summary>
		/// Quits and resets the engine loop before booting again, so the checks that follow read
		/// the boosts the engine restores on boot.
		/// </summary>
		static void Restart()
		{
			EngineLoop.Quit();
			EngineLoop.Reset();
			Boot();
		}

		[Fact]
		public void AShippedBoostChangesCostsForItsDurationAcrossARestartAndExpiresByServerTime()
		{
			Boot();
			var expired = new List<string>();
			// Collects the ids of expired boosts so the test can show this boost's expiry is
			// reported exactly once.
			BoostManager.OnBoostExpired += boost => expired.Add(boost.id);

			long start = NetStatus.ServerTime;
			Boost active = BoostManager.ActivateBoost("Boost_Harvest_2X", start);
			Assert.True(active.IsActive());
			// The harvest boost lasts 3600 seconds from the start time passed in.
			Assert.Equal(start + 3600, active.GetExpireTimestamp());
			// The cost modifier is keyed by currency: a coin cost of 100 becomes 50, while a cash
			// cost stays at 100.
			Assert.Equal(50, BoostManager.ApplyBoost(100, ProtoBoostModifier.Type.Cost, "coins"));
			Assert.Equal(100, BoostManager.ApplyBoost(100, ProtoBoostModifier.Type.Cost, "cash"));

			Restart();
			Assert.Equal(50, BoostManager.ApplyBoost(100, ProtoBoostModifier.Type.Cost, "coins"));
			// An offset of 3601 seconds puts server time one second past the 3600-second expiry,
			// and the single frame after it lets the engine expire the boost.
			SVGameManager.Instance.Server.TimeOffsetSeconds = 3601;
			EngineLoop.RunFrames(1);

			Assert.Null(BoostManager.GetActiveBoostById("Boost_Harvest_2X"));
			Assert.Equal(new[] { "Boost_Harvest_2X" }, expired);
			Assert.Equal(100, BoostManager.ApplyBoost(100, ProtoBoostModifier.Type.Cost, "coins"));
		}

		[Fact]
		public void EventPointsAreRaisedOnlyOnTheEventsPointItems()
		{
			Boot();
			BoostManager.ActivateBoost("event_harvest_festival_Boost_EventPoints_50", NetStatus.ServerTime);

			var points = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>("festival_points");
			var coins = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>("coins");
			// The boost adds half: 10 points become 15 on the event's own point item, while coins
			// passed as the item stay at 10.
			Assert.Equal(15, BoostManager.ApplyBoost(10, ProtoBoostModifier.Type.EventPoints, points));
			Assert.Equal(10, BoostManager.ApplyBoost(10, ProtoBoostModifier.Type.EventPoints, coins));
			// The boost's group is the event prefix of its id, and exactly one active boost
			// belongs to it.
			Assert.Single(BoostManager.GetActiveBoostsByGroupId("event_harvest_festival"));
		}

		[Fact]
		public void ALootRollWithAnActiveDropBoostGivesTheBoostedAmounts()
		{
			Boot();
			// Without a boost the harvest table gives 3 wheat, and passing null asks for no
			// per-boost breakdown.
			Assert.Equal(3, LootTableManager.Instance.RollDoobers(new LootArgs("loot_harvest"), null)["wheat"]);

			Boost boost = BoostManager.ActivateBoost("Boost_Harvest_2X", NetStatus.ServerTime);
			// The roll fills this map with each boost's extra drops, keyed by the Boost instance
			// that caused them.
			var boostDoobers = new Dictionary<Boost, Dictionary<string, int>>();
			Dictionary<string, int> rolled = LootTableManager.Instance.RollDoobers(new LootArgs("loot_harvest"), boostDoobers);

			// The 2X boost doubles wheat from 3 to 6, and the map below records the extra 3
			// against the boost.
			Assert.Equal(6, rolled["wheat"]);
			Assert.Equal(10, rolled["xp"]);
			Assert.Equal(3, boostDoobers[boost]["wheat"]);
			// Peeking the animal table still gives 5 xp, because the harvest boost does not touch
			// that table.
			Assert.Equal(5, LootTableManager.Instance.PeekDoobers(new LootArgs("loot_animal"))["xp"]);
		}

		[Fact]
		public void OverridingBoostsReplaceTheActiveOnesInARoll()
		{
			Boot();
			BoostManager.ActivateBoost("Boost_Harvest_2X", NetStatus.ServerTime);
			var overrides = new LootArgs("loot_animal") { BoostOverrides = new List<Boost> { new Boost(BoostManager.GetProtoBoostByID("Animal_XP_2X_Boost"), NetStatus.ServerTime, false) } };

			// When overrides are set, the roll uses only them: the animal xp boost doubles 5 to 10
			// even though only the harvest boost is active.
			Assert.Equal(10, LootTableManager.Instance.PeekDoobers(overrides)["xp"]);
			// An empty override list drops the active harvest boost, so wheat stays at its base of
			// 3.
			Assert.Equal(3, LootTableManager.Instance.PeekDoobers(new LootArgs("loot_harvest") { BoostOverrides = new List<Boost>() })["wheat"]);
		}

		[Fact]
		public void TheHarvestBoostDoublesTheWheatOfThreeFieldsHarvestedByADrag()
		{
			Boot();
			int wheat = InventoryHelper.Currency.GetCount("wheat");
			BoostManager.ActivateBoost("Boost_Harvest_2X", NetStatus.ServerTime);

			// One drag harvests all three wheat fields, and with the boost their total wheat gain
			// is 6.
			FarmBoardTests.DragTheHarvestTool(FarmBoardTests.Mills("wheat_field"));

			Assert.Equal(wheat + 6, InventoryHelper.Currency.GetCount("wheat"));
		}

		[Fact]
		public void BuyingABoostInTheBoostSlotSpendsItsPriceOnceAndIsRefusedWithoutEnoughCurrency()
		{
			Boot();
			var needMore = new List<int>();
			SVEngineNotifications.NeedMorePremiumCurrency += (source, context, amount, onClose) => needMore.Add(amount);
			// Adds the difference between 15 and the current count, so the player holds exactly 15
			// cash whatever the start.
			InventoryHelper.Currency.Add("cash", 15 - InventoryHelper.Currency.GetCount("cash"), "test");
			var slot = new GameObject("BoostSlot").AddComponent<BoostSlotViewModel>();
			slot.Initialize(null, BoostManager.GetProtoBoostByID("Boost_Harvest_2X"));
			Assert.Equal(10, slot.getBoostCost);
			Assert.Equal("cash", slot.getBoostCostCurrency);

			// The first tap pays the price of 10 from 15 cash, leaving 5, and activates the boost.
			slot.OnPurchaseClick();
			Assert.Equal(5, InventoryHelper.Currency.GetCount("cash"));
			Boost bought = BoostManager.GetActiveBoostById("Boost_Harvest_2X");
			Assert.NotNull(bought);

			// With 5 cash against a price of 10 the second tap is refused: cash and the active
			// instance stay the same, and the need-more notification fires once with an amount of
			// 5.
			slot.OnPurchaseClick();
			Assert.Equal(5, InventoryHelper.Currency.GetCount("cash"));
			Assert.Same(bought, BoostManager.GetActiveBoostById("Boost_Harvest_2X"));
			Assert.Equal(new[] { 5 }, needMore);
		}
	}
}
