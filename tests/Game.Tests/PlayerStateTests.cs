/*
 * Covers the player's inventory, levels, loot and storage against the shipped data, with each test
 * booting its own engine. Handlers on static notifications are added inside try blocks and removed
 * in finally, so a failing assert doesn't leave them attached for later tests. Restart checks call
 * EngineLoop.Reset, then Boot again, and read back what the save kept.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PlayerStateTests : EngineTest
	{
		[Fact]
		public void ANewPlayerStartsWithCoinsAndHoldingsSurviveARestart()
		{
			Boot();
			Assert.Equal(250, InventoryHelper.Currency.GetCount("coins"));
			int changes = 0;
			System.Action<string, string, int, int, bool> onChange = (inventory, item, amount, delta, hud) => changes++;
			SVEngineNotifications.ResourceChanged += onChange;
			try
			{
				Assert.True(InventoryHelper.Currency.Add("wheat", 7, "harvest"));
				Assert.True(InventoryHelper.Currency.Remove("coins", 50, "market"));
				InventoryHelper.SetFlag("SeenIntro", 1);
				// Three notifications come from the add, the remove and the flag, so SetFlag goes
				// through the same change notification.
				Assert.Equal(3, changes);
			}
			finally
			{
				SVEngineNotifications.ResourceChanged -= onChange;
			}
			EngineLoop.RunFrames(1);

			EngineLoop.Reset();
			Boot();

			// After the restart, 250 - 50 = 200 coins remain, and the wheat and the flag are still
			// there.
			Assert.Equal(200, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(7, InventoryHelper.Currency.GetCount("wheat"));
			Assert.Equal(1, InventoryHelper.GetFlag("SeenIntro"));
		}

		[Fact]
		public void AFirstNotifyingItemIsAnnouncedAfterTheSettingsDelay()
		{
			Boot();
			EngineLoop.RunFrames(1);
			InventoryHelper.Currency.Add("tickets", 1, "gift");
			InventoryHelper.Currency.Add("tickets", 1, "gift");
			InventoryHelper.Currency.Add("egg", 1, "gift");

			// NotifyDelay is 2 in the shipped data: no item dialog is open or queued after 30
			// frames, but one is by frame 70.
			EngineLoop.RunFrames(30);
			Assert.False(SVUIManager.Instance.IsDialogTypeOpenOrQueued<ItemNotifyDialog>());
			EngineLoop.RunFrames(40);
			Assert.True(SVUIManager.Instance.IsDialogTypeOpenOrQueued<ItemNotifyDialog>());
			SVUIManager.Instance.CloseDialogsByType<SVGenericMultifunctionDialog>();
			EngineLoop.RunFrames(2);

			// Only tickets has a customNotifyExpression, so one dialog announces it and egg is
			// never announced; nothing else is queued after the dialog closes.
			Assert.Equal("tickets", SVUIManager.Instance.GetOpenDialogByType<ItemNotifyDialog>().Item.id);
			SVUIManager.Instance.CloseDialogsByType<ItemNotifyDialog>();
			EngineLoop.RunFrames(120);
			Assert.False(SVUIManager.Instance.IsDialogTypeOpenOrQueued<ItemNotifyDialog>());
		}

		[Fact]
		public void ADeductionThePlayerCantPayIsRefused()
		{
			Boot();
			var asked = new List<int>();
			System.Action<string, string, int, System.Action> onNeedMore = (source, context, amount, close) => asked.Add(amount);
			SVEngineNotifications.NeedMorePremiumCurrency += onNeedMore;
			try
			{
				Assert.False(InventoryHelper.Currency.Remove("coins", 251, "market"));
				Assert.Equal(250, InventoryHelper.Currency.GetCount("coins"));
				var costs = new[] { new KeyValuePair<string, int>("coins", 100), new KeyValuePair<string, int>("wheat", 4) };
				// The costs need 4 wheat and none is held, so the check fails and the deduction
				// takes nothing, not even the 100 coins that are available.
				Assert.False(InventoryHelper.CheckItems(costs, InventoryHelper.Currency));
				Assert.False(InventoryHelper.DeductRequirements(costs, InventoryHelper.Currency, "craft", 0));
				Assert.Equal(250, InventoryHelper.Currency.GetCount("coins"));
				Assert.Equal(4, InventoryHelper.GetRemainingItemsCost(costs, InventoryHelper.Currency));

				bool bought = false;
				// With no cash, buying an egg for 5 is refused, the callback isn't called, and
				// NeedMorePremiumCurrency reports the 5.
				Assert.False(InventoryHelper.BuyItemFlow("egg", 1, "cash", 5, InventoryHelper.Currency, () => bought = true, "shop", true));
				Assert.False(bought);
				Assert.Equal(new[] { 5 }, asked);

				InventoryHelper.Currency.Add("wheat", 4, "harvest");
				// With the wheat in hand, both costs are taken: 250 - 100 = 150 coins and 4 - 4 =
				// 0 wheat.
				Assert.True(InventoryHelper.DeductRequirements(costs, InventoryHelper.Currency, "craft", 0));
				Assert.Equal(150, InventoryHelper.Currency.GetCount("coins"));
				Assert.Equal(0, InventoryHelper.Currency.GetCount("wheat"));
			}
			finally
			{
				SVEngineNotifications.NeedMorePremiumCurrency -= onNeedMore;
			}
		}

		[Fact]
		public void EnoughExperienceRaisesTheLevelOncePerLevelGained()
		{
			Boot();
			var levels = new List<int>();
			LevelUpHandler onLevelUp = (manager, level) => levels.Add(level.level);
			SVLevelManager.LevelUp += onLevelUp;
			try
			{
				// 9 xp is below level_2's 10. Adding 25 makes 34, which passes 10 and 30 but not
				// 60, so LevelUp fires for level 2 and for level 3, once each.
				InventoryHelper.Currency.Add("xp", 9, "quest");
				Assert.Equal(1, SVLevelManager.Instance.Level);
				InventoryHelper.Currency.Add("xp", 25, "quest");
				Assert.Equal(new[] { 2, 3 }, levels);
				Assert.False(SVLevelManager.Instance.isEGOon());
				// The total of 484 xp passes 450, the requirement of level 10, the highest level
				// defined; after that, isEGOon turns true.
				InventoryHelper.Currency.Add("xp", 450, "quest");
				Assert.Equal(10, SVLevelManager.GetMaxLevel());
				Assert.True(SVLevelManager.Instance.isEGOon());
			}
			finally
			{
				SVLevelManager.LevelUp -= onLevelUp;
			}
		}

		[Fact]
		public void ALootTableGivesItsFixedDropsAndOneOfEachXorGroup()
		{
			Boot();
			// Peeking lists only the fixed drops: wheat 3 and xp 10 from the 2 * 5 expression.
			var peeked = LootTableManager.Instance.PeekRewards("loot_harvest").ToDictionary(r => r.ItemId, r => r.Quantity);
			Assert.Equal(new Dictionary<string, int> { { "wheat", 3 }, { "xp", 10 } }, peeked);

			// Setting the seed back to 7 makes the next roll repeat the first. Egg and cash share
			// the xorGroup bonus, so a roll holds at most one of them.
			LootTableManager.Instance.SetSeedForTable(7, "loot_harvest");
			var first = LootTableManager.Instance.RollRewards("loot_harvest").Select(r => r.ItemId + r.Quantity).ToList();
			Assert.True(first.Count(id => id.StartsWith("egg") || id.StartsWith("cash")) <= 1);
			LootTableManager.Instance.SetSeedForTable(7, "loot_harvest");
			Assert.Equal(first, LootTableManager.Instance.RollRewards("loot_harvest").Select(r => r.ItemId + r.Quantity).ToList());

			var reward = (ItemReward)LootTableManager.Instance.PeekRewards("loot_harvest").First(r => r.ItemId == "wheat");
			Assert.True(reward.Grant());
			// A reward grants only once; Remove then takes its 3 wheat back.
			Assert.False(reward.Grant());
			Assert.Equal(3, InventoryHelper.Currency.GetCount("wheat"));
			Assert.True(reward.Remove());
			Assert.Equal(0, InventoryHelper.Currency.GetCount("wheat"));
		}

		[Fact]
		public void LootThatWouldOverflowTheBarnIsRefusedUntilItIsUpgraded()
		{
			Boot();
			InventoryHelper.Currency.Add("egg", 20, "harvest");

			// Only the eggs count against the barn: 20 held + 10 more = 30, against
			// storage_barn_1's 25, gives 5 too many.
			StorageCheckResult check = FarmStorageManager.Instance.CheckForOverflow(new Dictionary<string, int> { { "egg", 10 }, { "wheat", 10 } });
			Assert.False(check.success);
			Assert.Equal(FarmStorageType.Barn, check.storage);
			Assert.Equal(5, check.overflow);

			// storage_barn_2 costs 100 coins and holds 50. There is no third barn level, so a
			// second upgrade fails.
			Assert.True(FarmStorageManager.Instance.Upgrade(FarmStorageType.Barn));
			Assert.Equal(150, InventoryHelper.Currency.GetCount("coins"));
			Assert.True(FarmStorageManager.Instance.CheckForOverflow(new Dictionary<string, int> { { "egg", 10 } }).success);
			Assert.False(FarmStorageManager.Instance.Upgrade(FarmStorageType.Barn));
		}
	}
}
