/*
 * Checks three farm features against the shipped data: the lighthouse HUD badge, buying
 * treasure-hunting nets from a card, and the daily treasure chest spawned by an action script.
 * NetsCard builds the card from bare child objects, one for each field that the card's Setup and
 * purchase path fill in, so no prefab is loaded. Purchase results are read only after frames have
 * run, because the inventory changes after the click and not during it.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MerchantAndTreasureTests : EngineTest
	{
		static TreasureHuntingBuyMoreNetsCard NetsCard()
		{
			var card = new GameObject("NetsCard").AddComponent<TreasureHuntingBuyMoreNetsCard>();
			// Each part is parented under the card, so it sits in the card's hierarchy the way a
			// prefab's child would.
			GameObject Child(string name)
			{
				var child = new GameObject(name);
				child.transform.parent = card.transform;
				return child;
			}
			card.Icon = Child("Icon").AddComponent<UISprite>();
			card.NameLabel = Child("Name").AddComponent<UILabel>();
			card.CostIcon = Child("CostIcon").AddComponent<UISprite>();
			card.CostAmount = Child("Cost").AddComponent<UILabel>();
			card.NetBackgrounds = new[] { Child("Common"), Child("Uncommon"), Child("Rare") };
			return card;
		}

		[Fact]
		public void LighthouseMerchantAndTreasureHunting()
		{
			Boot();
			var hud = HUD.getHUDElementByName("Lighthouse").GetComponent<LighthouseHudButton>();
			// Three eggs match the points of 3 on Lighthouse_01's egg source, yet the badge stays
			// off until the LighthouseFirstFtue flag is set; dropping to two eggs turns it off
			// again.
			InventoryHelper.Currency.Add("egg", 3, "test");
			Assert.False(hud.AlertBadge.activeSelf);
			InventoryHelper.SetFlag("LighthouseFirstFtue", 1);
			Assert.True(hud.AlertBadge.activeSelf);
			InventoryHelper.Currency.Remove("egg", 1, "test");
			Assert.False(hud.AlertBadge.activeSelf);

			InventoryHelper.Currency.Add("cash", 20, "test");
			TreasureHuntingBuyMoreNetsCard card = NetsCard();
			card.Setup("Net_Common_01", new[] { new System.Collections.Generic.KeyValuePair<string, int>("cash", 5) });
			card.OnClickPurchase();
			// A cash purchase charges nothing until the confirm dialog's first button is clicked;
			// after that, 20 - 5 leaves 15 cash and one common net.
			Assert.Equal(20, InventoryHelper.Currency.GetCount("cash"));
			UICamera.Notify(SVUIManager.Instance.GetOpenDialogByType<SVGenericMultifunctionDialog>().transform.Find("Button0").gameObject, "OnClick", null);
			EngineLoop.RunFrames(90);
			Assert.Equal(15, InventoryHelper.Currency.GetCount("cash"));
			Assert.Equal(1, InventoryHelper.Currency.GetCount("Net_Common_01"));

			// This egg purchase completes with no dialog click: the two eggs left exactly cover
			// its cost of 2.
			card.Setup("Net_Uncommon_01", new[] { new System.Collections.Generic.KeyValuePair<string, int>("egg", 2) });
			card.OnClickPurchase();
			EngineLoop.RunFrames(90);
			Assert.Equal(0, InventoryHelper.Currency.GetCount("egg"));
			Assert.Equal(1, InventoryHelper.Currency.GetCount("Net_Uncommon_01"));

			// A cost of 100 cash against the 15 held is refused, so neither the cash nor the rare
			// net count changes.
			card.Setup("Net_Rare_01", new[] { new System.Collections.Generic.KeyValuePair<string, int>("cash", 100) });
			card.OnClickPurchase();
			EngineLoop.RunFrames(90);
			Assert.Equal(15, InventoryHelper.Currency.GetCount("cash"));
			Assert.Equal(0, InventoryHelper.Currency.GetCount("Net_Rare_01"));

			TreasureHuntingManager.Instance.StartTreasureHuntingMode();
			var stop = new GameObject("StopHunting").AddComponent<TapToStopTreasureHunting>();
			UICamera.Notify(stop.gameObject, "OnClick", null);
			Assert.False(TreasureHuntingManager.Instance.IsTreasureHuntingMode);
		}

		[Fact]
		public void TheSpawnTreasureChestActionSpawnsTheDailyChestWhichATapOpensOnce()
		{
			Boot();
			// The action finds its spot by the object name given in param1, so this GameObject's
			// name must match it.
			DailyTreasureChest spot = new GameObject("DailyChestSpot").AddComponent<DailyTreasureChest>();
			spot.treasureChestId = "daily_chest";
			var script = new SVActionSequence("Chest", new[] { new SVProtoAction { actionType = "SpawnTreasureChestAction", param1 = "DailyChestSpot" } });
			int coins = InventoryHelper.Currency.GetCount("coins");

			script.Update();
			EngineLoop.RunFrames(1);
			Assert.True(script.IsComplete);
			Assert.Equal(1, spot.transform.childCount);

			// Only the first tap opens the chest. After the frames run, the 40 coins of
			// daily_chest_loot have arrived and the chest object is gone, and a further spawn call
			// adds no new chest.
			Assert.True(spot.OnTouch(new SVTapEvent(new TapGesture())));
			Assert.False(spot.OnTouch(new SVTapEvent(new TapGesture())));
			EngineLoop.RunFrames(300);
			Assert.Equal(coins + 40, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(0, spot.transform.childCount);
			spot.SpawnTreasureChest(false);
			Assert.Equal(0, spot.transform.childCount);
		}
	}
}
