using System;
using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin.MarketV2Entity;
using GameServerStandIn;
using Legacy.Wellezo.Dravalin.GuildsModelV2;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CruiseShipTests : EngineTest
	{
		const long CruiseStart = 1893456000;

		/// <summary>Boots, and puts the player in a new club that the second player leads.</summary>
		static SVGameManager BootInClub(out Club club)
		{
			SVGameManager game = Boot();
			TapDialogButton("Welcome to your farm!");
			club = new Club { Name = "Sunny Club", Description = "Sun and sand", Banner = "flag_02", Language = "en_US", MedianBuckets = new int[3] };
			Assert.Equal("SUCCESS", game.Server.Guilds.Create("200", club));
			AllianceManager.JoinAlliance(new AllianceInfo(new GuildDataModel { GuildId = club.Id }), null);
			Assert.True(EngineLoop.RunUntil(() => AllianceManager.CurrentAlliance != null, 100));
			return game;
		}

		/// <summary>Moves the server's clock to the seconds into the shipped cruise.</summary>
		static void SetServerTime(SVGameManager game, long time)
		{
			game.Server.TimeOffsetSeconds = time - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		/// <summary>Taps the button of the open message that begins with the text (the timed events' intros open beside the cruise's).</summary>
		static void TapDialogButton(string text)
		{
			SVGenericMultifunctionDialog dialog = null;
			Assert.True(EngineLoop.RunUntil(() => (dialog = SVUIManager.Instance.GetOpenDialogs().Select(d => d.GetComponentInChildren<SVGenericMultifunctionDialog>(true)).LastOrDefault(d => d != null && d.Label("Body").text.StartsWith(text))) != null, 300));
			UICamera.Notify(dialog.transform.Find("Button0").gameObject, "OnClick", null);
		}

		/// <summary>Sails the cruise in and through its intro and tutorial: the cruise is active.</summary>
		static CruiseShipManager ActivateCruise(SVGameManager game)
		{
			CruiseShipManager manager = CruiseShipManager.Instance;
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipCooldownState, 100));
			SetServerTime(game, CruiseStart + 60);
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipIntroState, 200));
			CruiseShipIntroState.RaiseHUDBUttonClicked();
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipIntroFTUEState, 100));
			CruiseShipIntroFTUEState.RaiseStartFtue();
			TapDialogButton("Your club's cruise ship is in!");
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipActiveState, 60));
			return manager;
		}

		[Fact]
		public void InAClubTheShipCoolsDownThenItsIntroAndTutorialMakeTheCruiseActive()
		{
			SVGameManager game = BootInClub(out Club club);
			CruiseShipManager manager = CruiseShipManager.Instance;
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipCooldownState, 100));
			var hud = new GameObject("CruiseHud").AddComponent<CruiseShipHUDButtonViewModel>();
			var ship = new GameObject("CruiseShip").AddComponent<CruiseShipGameboardViewModel>();
			EngineLoop.RunFrames(1);
			Assert.False(hud.Active);

			SetServerTime(game, CruiseStart + 60);
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipIntroState, 200));
			Assert.Equal("cruise_1", manager.MyContext.CurrentCruise.Id);
			Assert.Equal("tropic", SVAssetManager.CruiseShipVariant);
			Assert.True(hud.Active);
			Assert.False(ship.ShouldShowShipObject);

			hud.OnClick();
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipIntroFTUEState, 100));
			Assert.True(SVQuestManager.isQuestCompleted("FTUE_Repeatable_Cruise_Ship_Intro"));
			Assert.Equal("UI-Prefabs-F2M/CruiseShip/CruiseShip_IntroMotd", ship.DialogToOpen);

			MotdMainDialog.OpenCustomMotd(SVProtoDatabase.GetDataByTypeAndId<ProtoMotd>("MOTD_CruiseShip_Intro"), false, false, false);
			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.GetOpenDialogByType<MotdMainDialog>() != null, 30));
			var card = SVUIManager.Instance.GetOpenDialogByType<MotdMainDialog>().GetComponentInChildren<CruiseShipIntroMotdViewModel>();
			card.OnOkayClick();
			Assert.True(SVQuestManager.isQuestActive("FTUE_Cruise_Ship"));
			card.MotdMainDialog.DismissCardNow(card);
			TapDialogButton("Your club's cruise ship is in!");
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipActiveState, 60));
			Assert.True(ship.ShouldShowShipObject);
			Assert.Equal("UI-Prefabs-F2M/CruiseShip/CruiseShip_Main", ship.DialogToOpen);
		}
	
		[Fact]
		public void ActiveTheClubsOrdersAreClaimedIntoSlotsFilledForHappinessSkippedInCoolDownAndTrashed()
		{
			SVGameManager game = BootInClub(out Club club);
			CruiseShipManager manager = ActivateCruise(game);
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Count == CruiseShipManager.MAX_ORDERS / 2, 100));
			CruiseShipContext context = manager.MyContext;
			Assert.Equal(2, context.NumVisitorSlots);

			// The club's leader (the second player) claims an order first: it is gone for this player.
			CruiseShipOrderModel[] orders = manager.CruiseShipOrders.Values.ToArray();
			Assert.Equal("OK", game.Server.CruiseShips.Claim("200", club.Id, orders[0].OrderId));
			bool? claimed = null;
			manager.ClaimOrder(orders[0], ok => claimed = ok);
			Assert.False(claimed);
			Assert.True(context.HasAvailableSlot());
			SVUIManager.Instance.CloseAllDialogs();

			manager.ClaimOrder(orders[1], ok => claimed = ok);
			Assert.True(claimed);
			Assert.Equal(orders[1].OrderId, context.Slots[0].MarketEntity.GetOrderId());
			Assert.Equal(1, context.CurrentCruise.ClaimedCount);

			// The board is refilled; the new order waits out the cruise's order cool down.
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Values.Any(o => o.IsInCooldown), 100));
			CruiseShipImplicitOrder filled = ((MarketV2EntityCruiseShipOrder)orders[1].GetMarketEntity()).ImplicitOrder;
			OrderTask task = filled.Tasks.Single();
			InventoryHelper.Currency.Add(task.ItemId, task.Amount, "test");
			int held = InventoryHelper.Currency.GetCount(task.ItemId), coins = InventoryHelper.Currency.GetCount("coins"), xp = InventoryHelper.Currency.GetCount("xp");
			manager.CompleteOrder(orders[1].OrderId, ok => claimed = ok);
			Assert.True(claimed);
			Assert.Equal(held - task.Amount, InventoryHelper.Currency.GetCount(task.ItemId));

			// The order is a visitor's of the cruise's data, and pays its coins and xp.
			ProtoScriptedOrder shipped = SVProtoDatabase.GetDataByTypeAndId<ProtoOrderboard>("cruise_orders").scriptedOrderSequences.Single(o => o.tasks == task.ItemId + ":" + task.Amount);
			Assert.Equal(shipped.rewards, string.Join(",", filled.Rewards.Select(r => r.ItemId + ":" + r.Quantity)));
			Assert.Equal(coins + filled.Rewards.Single(r => r.ItemId == "coins").Quantity, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(xp + orders[1].XpAmount, InventoryHelper.Currency.GetCount("xp"));
			Assert.Equal(50, game.Server.CruiseShips.MemberHappiness["cruise_1/" + club.Id + "/" + SVGameManager.PlayerIDString]);
			Assert.Equal(50, context.CurrentCruise.GuildScore);
			Assert.True(context.HasAvailableSlot());

			// The leader fills theirs too: the club's happiness is both, the player's own stays theirs.
			InventoryHelper.Currency.Add("cash", 5, "test");
			int unused;
			Assert.Equal("OK", game.Server.CruiseShips.Complete("200", club.Id, orders[0].OrderId, false, out unused));
			Assert.True(EngineLoop.RunUntil(() => context.CurrentCruise.GuildScore == 100, 400));
			Assert.Equal(50, context.CurrentCruise.TopContributorLeaderboard.TargetPlayerScore);

			CruiseShipOrderModel waiting = manager.CruiseShipOrders.Values.First(o => o.IsInCooldown);
			manager.SkipOrder(waiting.OrderId, ok => claimed = ok);
			Assert.True(claimed);
			Assert.Equal(0, InventoryHelper.Currency.GetCount("cash"));
			Assert.False(manager.CruiseShipOrders.ContainsKey(waiting.OrderId));

			manager.ClaimOrder(orders[2], ok => claimed = ok);
			manager.ClaimOrder(orders[3], ok => claimed = ok);
			Assert.False(context.HasAvailableSlot());
			manager.Trash(orders[2].OrderId, ok => claimed = ok);
			Assert.True(claimed);
			Assert.True(context.HasAvailableSlot());
			Assert.False(context.CurrentCruise.CurrentClaimedOrders.ContainsKey(orders[2].OrderId));
		}
	
		/// <summary>The player claims the order and fills it with the items it asks for.</summary>
		static void FillOrder(CruiseShipManager manager, CruiseShipOrderModel order)
		{
			bool filled = false;
			manager.ClaimOrder(order, ok => filled = ok);
			OrderTask task = ((MarketV2EntityCruiseShipOrder)order.GetMarketEntity()).ImplicitOrder.Tasks.Single();
			InventoryHelper.Currency.Add(task.ItemId, task.Amount, "test");
			manager.CompleteOrder(order.OrderId, ok => filled &= ok);
			Assert.True(filled);
		}

		[Fact]
		public void AClaimedOrdersVisitorStandsOnTheBoardATapOpensItsRequestAndTheDroppedItemsFillIt()
		{
			SVGameManager game = BootInClub(out Club club);
			CruiseShipManager manager = ActivateCruise(game);
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Count == CruiseShipManager.MAX_ORDERS / 2, 100));
			CruiseShipOrderModel order = manager.CruiseShipOrders.Values.First();
			manager.ClaimOrder(order, null);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<VisitorSpawnNode>(), n => n.IsOccupied);

			// After a restart the board's new nodes take the claimed order's visitor.
			EngineLoop.RunFrames(2);
			EngineLoop.Reset();
			Boot();
			SVUIManager.Instance.CloseAllDialogs();
			manager = CruiseShipManager.Instance;
			VisitorSpawnNode node = UnityEngine.Object.FindObjectsOfType<VisitorSpawnNode>().Single(n => n.IsOccupied);
			Assert.Equal(order.OrderId, node.Visitor.Model.MarketEntity.GetOrderId());

			FarmBoardTests.Tap(FarmBoardTests.ScreenPointOf(node.Visitor.gameObject));
			var request = SVUIManager.Instance.GetOpenDialogByType<VisitorRequestViewModel>();
			GameObject cell = request.GetComponentInChildren<VisitorRequestItemCellViewModel>().gameObject;
			OrderTask task = node.Visitor.Model.Tasks.Single();
			UICamera.lastHit = new RaycastHit { point = request.transform.Find("DropRegion").position };

			// Dropped without the items, the request stays open; with them, the visitor's order is filled.
			InventoryHelper.Currency.Remove(task.ItemId, InventoryHelper.Currency.GetCount(task.ItemId), "test");
			UICamera.Notify(cell, "OnDrag", Vector2.zero);
			UICamera.Notify(cell, "OnDragEnd", null);
			EngineLoop.RunFrames(2);
			Assert.True(node.IsOccupied);
			InventoryHelper.Currency.Add(task.ItemId, task.Quantity, "test");
			UICamera.Notify(cell, "OnDrag", Vector2.zero);
			UICamera.Notify(cell, "OnDragEnd", null);
			EngineLoop.RunFrames(2);
			Assert.Equal(0, InventoryHelper.Currency.GetCount(task.ItemId));
			Assert.True(manager.MyContext.ExcursionOrderHistory.Single().Fulfilled);
			Assert.False(node.IsOccupied);
		}

		[Fact]
		public void PressingAWantedItemShowsItsTooltipWhoseCraftButtonGoesToTheFieldThatGrowsIt()
		{
			SVGameManager game = BootInClub(out Club club);
			CruiseShipManager manager = ActivateCruise(game);
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Count == CruiseShipManager.MAX_ORDERS / 2, 100));
			GameObject OpenTheRequestOfAVisitorWanting(string itemId)
			{
				CruiseShipOrderModel order = manager.CruiseShipOrders.Values.First(o => ((MarketV2EntityCruiseShipOrder)o.GetMarketEntity()).ImplicitOrder.Tasks.Single().ItemId == itemId);
				manager.ClaimOrder(order, null);
				VisitorSpawnNode node = UnityEngine.Object.FindObjectsOfType<VisitorSpawnNode>().Single(n => n.IsOccupied && n.Visitor.Model.MarketEntity.GetOrderId() == order.OrderId);
				FarmBoardTests.Tap(FarmBoardTests.ScreenPointOf(node.Visitor.gameObject));
				EngineLoop.RunFrames(1);
				return SVUIManager.Instance.GetOpenDialogByType<VisitorRequestViewModel>().GetComponentInChildren<VisitorRequestItemCellViewModel>().gameObject;
			}

			// An egg is made by nothing on the farm: its tooltip shows while the item is pressed.
			GameObject cell = OpenTheRequestOfAVisitorWanting("egg");
			UICamera.Notify(cell, "OnPress", true);
			TitledTooltip tooltip = cell.GetComponentInChildren<TitledTooltip>();
			Assert.IsNotType<TitledTooltipRevamp>(tooltip);
			Assert.True(tooltip.Equals(cell.transform.Find("TooltipAnchor").gameObject, "Egg", "Laid by the hens."));
			UICamera.Notify(cell, "OnPress", false);
			EngineLoop.RunFrames(1);
			Assert.Null(cell.GetComponentInChildren<TitledTooltip>());
			SVUIManager.Instance.CloseAllDialogs();
			EngineLoop.RunFrames(1);

			// Wheat grows in the wheat fields: its tooltip's craft button goes to one.
			cell = OpenTheRequestOfAVisitorWanting("wheat");
			UICamera.Notify(cell, "OnPress", true);
			var revamp = cell.GetComponentInChildren<TitledTooltipRevamp>();
			Assert.Equal("sheaf of wheat", revamp.Title);
			Assert.Equal("Craft", revamp.ButtonText);
			UICamera.Notify(revamp.transform.Find("CraftButton").gameObject, "OnClick", null);
			EngineLoop.RunFrames(60);

			Assert.Empty(SVUIManager.Instance.GetOpenDialogs());
			Vector3 camera = Camera.main.transform.position;
			Assert.Contains(UnityEngine.Object.FindObjectsOfType<GenericCropStage>(), f => f.transform.position.x == camera.x && f.transform.position.y == camera.y);
		}

		[Fact]
		public void AnExcursionCellBuysTheNextSlotAndSkipsATrashedSlotsCoolDownPayingOnceAndRefusesWithoutCurrency()
		{
			SVGameManager game = BootInClub(out Club club);
			CruiseShipManager manager = ActivateCruise(game);
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Count == CruiseShipManager.MAX_ORDERS / 2, 100));
			CruiseShipContext context = manager.MyContext;
			context.MyData.trashCooldownSeconds = 600;
			string hard = GameProtoDatabase.GetHardCostCurrencyName();
			InventoryHelper.Currency.Remove(hard, InventoryHelper.Currency.GetCount(hard), "test");

			var next = new GameObject("NextSlot").AddComponent<VisitorExcursionCellViewModel>();
			next.Initialize(null, context.Slots[2]);
			next.AddSlot();
			Assert.Equal(VisitorSlotModel.VisitorSlotState.LOCKED, next.State);
			InventoryHelper.Currency.Add(hard, next.SlotCost, "test");
			next.AddSlot();
			next.AddSlot();
			Assert.Equal(VisitorSlotModel.VisitorSlotState.EMPTY, next.State);
			Assert.Equal(3, context.NumVisitorSlots);
			Assert.Equal(0, InventoryHelper.Currency.GetCount(hard));

			CruiseShipOrderModel order = manager.CruiseShipOrders.Values.First();
			manager.ClaimOrder(order, null);
			manager.Trash(order.OrderId, null);
			var cooling = new GameObject("CoolingSlot").AddComponent<VisitorExcursionCellViewModel>();
			cooling.Initialize(null, context.Slots[0]);
			Assert.Equal(VisitorSlotModel.VisitorSlotState.COOLDOWN, cooling.State);
			Assert.Equal(10, cooling.CooldownSkipCost);
			cooling.SkipCooldown();
			Assert.Equal(VisitorSlotModel.VisitorSlotState.COOLDOWN, cooling.State);

			// The slot still cools down after a restart.
			EngineLoop.RunFrames(2);
			EngineLoop.Reset();
			Boot();
			cooling = new GameObject("CoolingSlot").AddComponent<VisitorExcursionCellViewModel>();
			cooling.Initialize(null, CruiseShipManager.Instance.MyContext.Slots[0]);
			Assert.Equal(VisitorSlotModel.VisitorSlotState.COOLDOWN, cooling.State);
			InventoryHelper.Currency.Add(hard, 10, "test");
			cooling.SkipCooldown();
			cooling.SkipCooldown();
			Assert.Equal(VisitorSlotModel.VisitorSlotState.EMPTY, cooling.State);
			Assert.Equal(0, InventoryHelper.Currency.GetCount(hard));
		}

		[Fact]
		public void TheClubGoalAndStatsShowTheClubsAndPlayersHappinessAndAReachedMilestonePaysOnce()
		{
			SVGameManager game = BootInClub(out Club club);
			CruiseShipManager manager = ActivateCruise(game);
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Count == CruiseShipManager.MAX_ORDERS / 2, 100));
			CruiseShipOrderModel[] orders = manager.CruiseShipOrders.Values.ToArray();
			FillOrder(manager, orders[0]);
			Assert.Equal("OK", game.Server.CruiseShips.Claim("200", club.Id, orders[1].OrderId));
			Assert.Equal("OK", game.Server.CruiseShips.Complete("200", club.Id, orders[1].OrderId, false, out int added));
			Assert.Equal("SUCCESS", game.Server.Guilds.SetMemberValues("200", club.Id, new Dictionary<string, object> { { AllianceMemberInfo.CruiseOrdersKey, 1 } }, null));
			AllianceManager.CurrentAlliance.RefreshMembers(null);

			var goal = new GameObject("ClubGoal").AddComponent<CruiseShipClubGoalViewModel>();
			goal.Initialize(null);
			Assert.True(EngineLoop.RunUntil(() => goal.GetGuildHappiness == 100 && goal.GetPlayerHappiness == 50, 400));
			Assert.Equal("00000100", goal.GuildHappinessWithLeadingZeroes);
			Assert.Equal(0.25f, goal.GuildProgress);
			Assert.False(goal.MinOrdersRequirementMet);

			var stats = new GameObject("Stats").AddComponent<CruiseShipStatsViewModel>();
			Assert.Equal(orders[0].OrderId, stats.PersonalOrders.Single().OrderId);
			Assert.True(stats.PersonalOrders.Single().Fulfilled);
			Assert.Equal(new[] { 1, 1 }, stats.ClubMembers.Select(m => m.OrdersCompleted));
			Assert.Equal(new[] { "200", SVGameManager.PlayerIDString }.OrderBy(id => id), stats.ClubMembers.Select(m => m.Id).OrderBy(id => id));

			// A second order meets the minimum; the cruise's end pays the reached milestone once.
			FillOrder(manager, orders[2]);
			Assert.True(goal.MinOrdersRequirementMet);
			int coins = InventoryHelper.Currency.GetCount("coins");
			SetServerTime(game, CruiseStart + 7 * 86400 + 60);
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipLeaderboardRewardsState, 200));
			EngineLoop.RunFrames(200);
			Assert.Equal(coins + 30, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(2, InventoryHelper.GetFlag("CruiseShipOrdersCompleted"));
		}
	
		[Fact]
		public void TheShipsStateAndContextSurviveARestart()
		{
			SVGameManager game = BootInClub(out Club club);
			CruiseShipManager manager = ActivateCruise(game);
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Count == CruiseShipManager.MAX_ORDERS / 2, 100));
			CruiseShipOrderModel[] orders = manager.CruiseShipOrders.Values.ToArray();
			FillOrder(manager, orders[0]);
			manager.ClaimOrder(orders[1], null);
			EngineLoop.RunFrames(2);

			EngineLoop.Reset();
			Boot();
			manager = CruiseShipManager.Instance;
			Assert.IsType<CruiseShipActiveState>(manager.GetState());
			CruiseShipContext context = manager.MyContext;
			Assert.Equal("cruise_1", context.CurrentCruise.Id);
			Assert.Equal("cruise_league_bronze", context.CurrentCruise.LeagueId);
			Assert.Equal(2, context.CurrentCruise.ClaimedCount);
			Assert.Equal(1, context.CurrentCruise.CompletedCount);
			Assert.Equal(orders[0].OrderId, context.ExcursionOrderHistory.Single(o => o.Fulfilled).OrderId);
			Assert.Equal(orders[1].OrderId, context.Slots[0].MarketEntity.GetOrderId());
			Assert.True(context.CurrentCruise.CurrentClaimedOrders.ContainsKey(orders[1].OrderId));
			Assert.Equal(1, context.NumVisitorSlots - context.Slots.Count(s => s.MarketEntity != null));
			Assert.NotNull(manager.finalRewards);

			// Once the club is known again, its board and leaderboards are read again.
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Count == CruiseShipManager.MAX_ORDERS / 2, 200));
			Assert.True(EngineLoop.RunUntil(() => context.CurrentCruise.AreLeaderboardsInitialized(false), 300));
			Assert.Equal(50, context.CurrentCruise.GuildScore);
		}

		[Fact]
		public void ACruiseThatEndsWhileThePlayerIsAwayPaysTheClubsPlacementLeagueAndMilestoneRewardsOnceAtTheNextStart()
		{
			SVGameManager game = BootInClub(out Club club);
			game.Server.Leaderboards.Post("cruise_guild---cruise_1", 0, "club_rival", 60);
			CruiseShipManager manager = ActivateCruise(game);
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Count == CruiseShipManager.MAX_ORDERS / 2, 100));
			CruiseShipOrderModel[] orders = manager.CruiseShipOrders.Values.ToArray();
			FillOrder(manager, orders[0]);
			FillOrder(manager, orders[1]);
			int coins = InventoryHelper.Currency.GetCount("coins"), eggs = InventoryHelper.Currency.GetCount("egg");
			int cash = InventoryHelper.Currency.GetCount("cash"), tickets = InventoryHelper.Currency.GetCount("tickets");
			EngineLoop.RunFrames(2);
			EngineLoop.Quit();

			// While the player is away the leader fills three more orders, and the cruise ends.
			foreach (CruiseShipOrderModel order in orders.Skip(2).Take(3))
			{
				Assert.Equal("OK", game.Server.CruiseShips.Claim("200", club.Id, order.OrderId));
				Assert.Equal("OK", game.Server.CruiseShips.Complete("200", club.Id, order.OrderId, false, out int added));
			}
			SetServerTime(game, CruiseStart + 7 * 86400 + 60);
			EngineLoop.Reset();
			Boot();
			manager = CruiseShipManager.Instance;
			// The leaderboard event that ended while the player was away shows its end message in front of the cruise's result.
			TapDialogButton("The Harvest Fair is over.");
			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.GetOpenDialogByType<CruiseShipRewardsPhase3ViewModel>() != null, 300));
			var placement = SVUIManager.Instance.GetOpenDialogByType<CruiseShipRewardsPhase3ViewModel>();
			Assert.Equal(1, placement.Rank);
			Assert.Equal(250, placement.Score);
			placement.CloseDialog();
			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.GetOpenDialogByType<CruiseShipRewardsPhase4ViewModel>() != null, 60));
			var league = SVUIManager.Instance.GetOpenDialogByType<CruiseShipRewardsPhase4ViewModel>();
			Assert.Equal("Promote", league.LeaguePromotionState);
			league.CloseDialog();
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipCooldownState, 100));

			// The club's 250 of 400 reach two milestones; first place pays its reward and the promotion its own.
			int[] paid = { coins + 30, eggs + 2, cash + 25, tickets + 3 };
			Func<int[]> held = () => new[] { "coins", "egg", "cash", "tickets" }.Select(InventoryHelper.Currency.GetCount).ToArray();
			Assert.Equal(paid, held());
			EngineLoop.RunFrames(2);
			EngineLoop.Quit();
			EngineLoop.Reset();
			Boot();
			EngineLoop.RunFrames(300);
			Assert.IsType<CruiseShipCooldownState>(CruiseShipManager.Instance.GetState());
			Assert.Equal(paid, held());
		}
	
		[Fact]
		public void TheCruisesEndShowsTheClubsPlaceAndLeagueChangePaysTheirRewardsOnceAndCleansUpForTheNext()
		{
			SVGameManager game = BootInClub(out Club club);
			game.Server.Leaderboards.Post("cruise_guild---cruise_1", 0, "club_rival", 60);
			CruiseShipManager manager = ActivateCruise(game);
			// The timed events that open with the cruise show their intros, which would stand in front of its result.
			TapDialogButton("Bingo is here!");
			TapDialogButton("The Harvest Fair has begun!");
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Count == CruiseShipManager.MAX_ORDERS / 2, 100));
			CruiseShipOrderModel[] orders = manager.CruiseShipOrders.Values.ToArray();
			Assert.True(EngineLoop.RunUntil(() => manager.MyContext.CurrentCruise.GuildLeaderboard.IsSuccessfullyInitialized, 200));
			FillOrder(manager, orders[0]);
			FillOrder(manager, orders[1]);

			SetServerTime(game, CruiseStart + 7 * 86400 + 60);
			// The week's other events end too: the leaderboard event's stage reward and the next rally's intro come first.
			TapDialogButton("The Weekly Rally has begun!");
			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.GetOpenDialogByType<LeaderboardEventV2_RewardDialogViewModel>() != null, 300));
			UICamera.Notify(SVUIManager.Instance.GetOpenDialogByType<LeaderboardEventV2_RewardDialogViewModel>().transform.Find("CollectButton").gameObject, "OnClick", null);
			int cash = InventoryHelper.Currency.GetCount("cash"), tickets = InventoryHelper.Currency.GetCount("tickets");
			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.GetOpenDialogByType<CruiseShipRewardsPhase3ViewModel>() != null, 300));
			var placement = SVUIManager.Instance.GetOpenDialogByType<CruiseShipRewardsPhase3ViewModel>();
			Assert.Equal(1, placement.Rank);
			Assert.Equal("1st place", placement.PlacePropertyLocalized);
			Assert.Equal(100, placement.Score);
			Assert.Equal(2, placement.NumGuildsInLeaderboard);
			Assert.Equal("cruise_league_silver", placement.NextLeagueName);
			placement.CloseDialog();

			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.GetOpenDialogByType<CruiseShipRewardsPhase4ViewModel>() != null, 60));
			var league = SVUIManager.Instance.GetOpenDialogByType<CruiseShipRewardsPhase4ViewModel>();
			Assert.Equal("Promote", league.LeaguePromotionState);
			Assert.Equal("Silver Cruise League", league.NextLeagueName);
			Assert.Equal(cash, InventoryHelper.Currency.GetCount("cash"));
			league.CloseDialog();

			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipCooldownState, 100));
			EngineLoop.RunFrames(100);
			Assert.Equal(cash + 25, InventoryHelper.Currency.GetCount("cash"));
			Assert.Equal(tickets + 3, InventoryHelper.Currency.GetCount("tickets"));
			Assert.Null(manager.MyContext.CurrentCruise);
			Assert.Equal("cruise_1", manager.MyContext.LastCruise.Id);
			Assert.Equal("cruise_league_silver", manager.MyContext.ClubLeagueId);
			Assert.Empty(manager.MyContext.ExcursionOrderHistory);
		}
	
		[Fact]
		public void OutsideAClubTheShipIsLockedAndLeavingTheClubResetsIt()
		{
			SVGameManager game = Boot();
			var ship = new GameObject("CruiseShip").AddComponent<CruiseShipGameboardViewModel>();
			EngineLoop.RunFrames(2);
			Assert.IsType<CruiseShipNotStartedState>(CruiseShipManager.Instance.GetState());
			ship.OpenLockedDialog();
			GenericLockedPanel locked = SVUIManager.Instance.GetOpenDialogByType<GenericLockedPanel>();
			Assert.Equal(GenericLockedPanel.IconType.CruiseShip, locked.Icon);
			Assert.Equal("Cruise Ship", locked.Title);
			SVUIManager.Instance.CloseAllDialogs();

			var club = new Club { Name = "Sunny Club", Description = "Sun and sand", Banner = "flag_02", Language = "en_US", MedianBuckets = new int[3] };
			Assert.Equal("SUCCESS", game.Server.Guilds.Create("200", club));
			AllianceManager.JoinAlliance(new AllianceInfo(new GuildDataModel { GuildId = club.Id }), null);
			CruiseShipManager manager = CruiseShipManager.Instance;
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipCooldownState, 100));
			SetServerTime(game, CruiseStart + 60);
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipIntroState, 200));

			Assert.Equal("SUCCESS", game.Server.Guilds.Leave(SVGameManager.PlayerIDString, club.Id));
			AllianceManager.Refresh(null);
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipNotStartedState, 60));
			Assert.Null(manager.MyContext.CurrentCruise);
			EngineLoop.RunFrames(200);
			Assert.IsType<CruiseShipNotStartedState>(manager.GetState());
		}
	
		[Fact]
		public void TheCruiseBoostPaysOnceAndDoublesTheHappinessOfOrdersWhileActive()
		{
			SVGameManager game = BootInClub(out Club club);
			CruiseShipManager manager = ActivateCruise(game);
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Count == CruiseShipManager.MAX_ORDERS / 2, 100));
			CruiseShipOrderModel[] orders = manager.CruiseShipOrders.Values.ToArray();
			InventoryHelper.Currency.Add("cash", 30, "test");
			var boost = new GameObject("CruiseBoost").AddComponent<CruiseShipBoostViewModel>();
			boost.Initialize(null);
			Assert.Equal("20", boost.PurchaseCost);
			Assert.False(manager.IsCruiseBoostActive());

			boost.AddBoostToInventory();
			Assert.Equal(10, InventoryHelper.Currency.GetCount("cash"));
			Assert.Equal(0, InventoryHelper.Currency.GetCount(CruiseShipManager.CRUISE_BOOST_ITEM));
			Assert.True(manager.IsCruiseBoostActive());
			FillOrder(manager, orders[0]);
			Assert.Equal(100, manager.MyContext.CurrentCruise.GuildScore);

			SetServerTime(game, CruiseStart + 60 + 3600);
			Assert.False(manager.IsCruiseBoostActive());
			FillOrder(manager, orders[1]);
			Assert.Equal(150, game.Server.CruiseShips.MemberHappiness["cruise_1/" + club.Id + "/" + SVGameManager.PlayerIDString]);
			Assert.Equal(10, InventoryHelper.Currency.GetCount("cash"));
		}
	
		[Fact]
		public void AClaimWithEverySlotTakenOrASkipThePlayerCannotPayNeverReachesTheClubsOrders()
		{
			SVGameManager game = BootInClub(out Club club);
			CruiseShipManager manager = ActivateCruise(game);
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Count == CruiseShipManager.MAX_ORDERS / 2, 100));
			CruiseShipOrderModel[] orders = manager.CruiseShipOrders.Values.ToArray();
			manager.ClaimOrder(orders[0], null);
			manager.ClaimOrder(orders[1], null);
			bool? claimed = null;
			manager.ClaimOrder(orders[2], ok => claimed = ok);
			Assert.False(claimed);
			Assert.Equal("ACTIVE", game.Server.Market.Find(orders[2].OrderId).State);

			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Values.Any(o => o.IsInCooldown), 100));
			CruiseShipOrderModel waiting = manager.CruiseShipOrders.Values.First(o => o.IsInCooldown);
			manager.SkipOrder(waiting.OrderId, ok => claimed = ok);
			Assert.False(claimed);
			Assert.Equal("ACTIVE", game.Server.Market.Find(waiting.OrderId).State);
			Assert.True(manager.CruiseShipOrders.ContainsKey(waiting.OrderId));
		}
	}
}
