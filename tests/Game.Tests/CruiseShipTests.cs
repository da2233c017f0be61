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
	/// <summary>
	/// Only static helpers are shared. Each test boots its own game, and after every reboot it
	/// reassigns its manager variable from CruiseShipManager.Instance rather than keeping the old
	/// reference.
	/// </summary>
	public class CruiseShipTests : EngineTest
	{
		/// <summary>
		/// Server time, in Unix seconds, at which the next cruise starts. Tests add 60 to land a
		/// minute into it, and 7 * 86400 + 60 to land a minute past seven days later, which they
		/// treat as after the cruise's end.
		/// </summary>
		const long CruiseStart = 1893456000;

		/// <summary>Boots, and puts the player in a new club that the second player leads.</summary>
		static SVGameManager BootInClub(out Club club)
		{
			SVGameManager game = Boot();
			// TapDialogButton polls until the message appears, so this also waits for boot to show
			// the welcome message.
			TapDialogButton("Welcome to your farm!");
			// Id is not set here but is read after Create, which fills it in; the tests read back
			// no other field.
			club = new Club { Name = "Sunny Club", Description = "Sun and sand", Banner = "flag_02", Language = "en_US", MedianBuckets = new int[3] };
			// "200" is the second player's id. Creating the club makes that player its leader, and
			// every later server call made with "200" acts as that leader.
			Assert.Equal("SUCCESS", game.Server.Guilds.Create("200", club));
			AllianceManager.JoinAlliance(new AllianceInfo(new GuildDataModel { GuildId = club.Id }), null);
			// RunUntil returns false when the condition never holds within 100 frames, and the
			// assert turns that into a failed test.
			Assert.True(EngineLoop.RunUntil(() => AllianceManager.CurrentAlliance != null, 100));
			return game;
		}

		/// <summary>Moves the server's clock to the seconds into the shipped cruise.</summary>
		static void SetServerTime(SVGameManager game, long time)
		{
			// The offset is measured against the wall clock at the moment of the call. Example:
			// with time = CruiseStart + 60 and the wall clock at T, the offset is CruiseStart + 60
			// - T, so the wall clock plus the offset reads time at that moment.
			game.Server.TimeOffsetSeconds = time - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		/// <summary>Taps the button of the open message that begins with the text (the timed events' intros open beside the cruise's).</summary>
		static void TapDialogButton(string text)
		{
			SVGenericMultifunctionDialog dialog = null;
			// Searches every open dialog, inactive children included, and keeps the last match in
			// GetOpenDialogs order whose Body text starts with the given text. The predicate
			// assigns dialog itself, so the instance it found is still held when RunUntil returns.
			// Fails after 300 frames if no match appears.
			Assert.True(EngineLoop.RunUntil(() => (dialog = SVUIManager.Instance.GetOpenDialogs().Select(d => d.GetComponentInChildren<SVGenericMultifunctionDialog>(true)).LastOrDefault(d => d != null && d.Label("Body").text.StartsWith(text))) != null, 300));
			// Button0 is the message's first button. Sending OnClick through UICamera.Notify acts
			// as a tap without any real input.
			UICamera.Notify(dialog.transform.Find("Button0").gameObject, "OnClick", null);
		}

		/// <summary>Taps the HUD's cruise button.</summary>
		static void TapHud()
		{
			// Runs one frame so that whatever the click starts has happened before the caller
			// checks the manager's state.
			UICamera.Notify(HUD.getHUDElementByName("CruiseShip"), "OnClick", null);
			EngineLoop.RunFrames(1);
		}

		/// <summary>A finger goes down on the cruise dock and, a frame later, up.</summary>
		static void TapDock()
		{
			// Single() throws if the scene holds no dock or more than one, so this also checks
			// that the board built exactly one dock.
			HudAndBoardTests.TapBoard(UnityEngine.Object.FindObjectsOfType<CruiseShipGameboardViewModel>().Single().gameObject);
		}

		/// <summary>Taps the button of that name inside the screen.</summary>
		static void Tap(Component screen, string button)
		{
			// Find takes a path relative to the screen, so names such as "OrderBoard/Orders" reach
			// nested children. If the name is missing, Find returns null and reading .gameObject
			// throws.
			UICamera.Notify(screen.transform.Find(button).gameObject, "OnClick", null);
		}

		/// <summary>The open screen that carries a T, once it has opened.</summary>
		static T Opened<T>() where T : Component
		{
			// Polls for up to 300 frames and then looks the screen up once more to return it. The
			// message carries the type name so a timeout says which screen never opened.
			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.GetOpenDialogByType<T>() != null, 300), typeof(T).Name + " did not open");
			return SVUIManager.Instance.GetOpenDialogByType<T>();
		}

		/// <summary>
		/// Sails the cruise in; the HUD button starts its intro, the dock opens the intro card, whose
		/// button starts the tutorial: the cruise is active.
		/// </summary>
		static CruiseShipManager ActivateCruise(SVGameManager game)
		{
			CruiseShipManager manager = CruiseShipManager.Instance;
			// The clock is moved only once the manager sits in cooldown, so the intro state that
			// follows comes from the time jump itself.
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipCooldownState, 100));
			SetServerTime(game, CruiseStart + 60);
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipIntroState, 200));
			TapHud();
			// The HUD tap moves the manager from its intro state to the intro tutorial state.
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipIntroFTUEState, 100));
			// The timed events that open with the cruise show their intros, which stand in front of the farm.
			TapDialogButton("Bingo is here!");
			TapDialogButton("The Harvest Fair has begun!");
			// Both event intros are gone by now, so this board tap reaches the dock and opens the
			// intro card.
			TapDock();
			var card = Opened<CruiseShipIntroMotdViewModel>();
			Tap(card, "OkayButton");
			Tap(card, "CloseButton");
			// This message's button ends the tutorial, and the manager then has 60 frames to reach
			// its active state.
			TapDialogButton("Your club's cruise ship is in!");
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipActiveState, 60));
			return manager;
		}

		/// <summary>Taps the dock, which opens the cruise's main screen.</summary>
		static CruiseShipMainViewModel OpenMain()
		{
			// Every dialog is closed and given a frame to go, so no open screen catches the board
			// tap meant for the dock.
			SVUIManager.Instance.CloseAllDialogs();
			EngineLoop.RunFrames(1);
			TapDock();
			return Opened<CruiseShipMainViewModel>();
		}

		[Fact]
		public void TheCruiseOpensFromTheHudAndTheDockItsOrderPanelClaimsAndFillsTheClubsOrdersAndARestartStillShowsThem()
		{
			SVGameManager game = BootInClub(out Club club);
			CruiseShipManager manager = CruiseShipManager.Instance;
			var hud = HUD.getHUDElementByName("CruiseShip").GetComponent<CruiseShipHUDButtonViewModel>();
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipCooldownState, 100));
			// Before the cruise starts, the HUD button is expected to be inactive.
			Assert.False(hud.Active);
			ActivateCruise(game);
			Assert.Equal("tropic", SVAssetManager.CruiseShipVariant);
			Assert.True(SVQuestManager.isQuestCompleted("FTUE_Cruise_Ship"));

			// The HUD button pans to the ship; the dock opens the main screen with the club's board.
			TapHud();
			float dock = UnityEngine.Object.FindObjectsOfType<CruiseShipGameboardViewModel>().Single().transform.position.x;
			// The camera must end at exactly the dock's x within 60 frames. The comparison uses
			// exact floats, and y and z are not compared.
			Assert.True(EngineLoop.RunUntil(() => Camera.main.transform.position.x == dock, 60));
			CruiseShipMainViewModel main = OpenMain();
			Transform board = main.transform.Find("OrderBoard/Orders");
			// The board shows MAX_ORDERS / 2 cells. This is integer division, so an odd MAX_ORDERS
			// rounds down.
			Assert.True(EngineLoop.RunUntil(() => board.childCount == CruiseShipManager.MAX_ORDERS / 2, 100));

			// A cell selects its order for the panel, which claims it and, with its items, fills it.
			var panel = main.GetComponentInChildren<CruiseShipUpdateableOrderViewModel>();
			UICamera.Notify(board.GetChild(0).gameObject, "OnClick", null);
			// The selected order is captured before the claim, because the test waits for the
			// board to refill afterwards.
			CruiseShipOrderModel order = panel.SelectedOrder;
			Tap(panel, "ClaimButton");
			// The claimed order is expected in the player's first slot.
			Assert.Equal(order.OrderId, manager.MyContext.Slots[0].MarketEntity.GetOrderId());
			OrderTask task = order.Tasks.Single();
			// The order has exactly one task, and granting its item in its amount lets FillButton
			// complete it.
			InventoryHelper.Currency.Add(task.ItemId, task.Amount, "test");
			int coins = InventoryHelper.Currency.GetCount("coins");
			Tap(panel, "FillButton");
			Assert.True(manager.MyContext.ExcursionOrderHistory.Single().Fulfilled);
			Assert.True(InventoryHelper.Currency.GetCount("coins") > coins);
			// One filled order adds 50 to the club's score.
			Assert.Equal(50, manager.MyContext.CurrentCruise.GuildScore);

			// The next one is claimed and kept; the club's leader claims another while the player is away.
			Assert.True(EngineLoop.RunUntil(() => board.childCount == CruiseShipManager.MAX_ORDERS / 2, 100));
			UICamera.Notify(board.GetChild(0).gameObject, "OnClick", null);
			CruiseShipOrderModel kept = panel.SelectedOrder;
			Tap(panel, "ClaimButton");
			EngineLoop.RunFrames(2);
			// Two frames run, and then Quit ends the loop, so the leader's claim below happens
			// while the player's game is down.
			EngineLoop.Quit();
			// Any board order other than the kept one serves as the order the leader takes.
			CruiseShipOrderModel taken = manager.CruiseShipOrders.Values.First(o => o.OrderId != kept.OrderId);
			Assert.Equal("OK", game.Server.CruiseShips.Claim("200", club.Id, taken.OrderId));
			EngineLoop.Reset();
			Boot();
			manager = CruiseShipManager.Instance;
			// The kept claim is expected to still sit in slot 0 after the reboot.
			Assert.Equal(kept.OrderId, manager.MyContext.Slots[0].MarketEntity.GetOrderId());
			main = OpenMain();
			board = main.transform.Find("OrderBoard/Orders");
			Assert.True(EngineLoop.RunUntil(() => board.childCount == CruiseShipManager.MAX_ORDERS / 2, 200));
			// The order the leader took is gone from this player's board after the reboot.
			Assert.False(manager.CruiseShipOrders.ContainsKey(taken.OrderId));
		}
	
		[Fact]
		public void ActiveTheClubsOrdersAreClaimedIntoSlotsFilledForHappinessSkippedInCoolDownAndTrashed()
		{
			SVGameManager game = BootInClub(out Club club);
			CruiseShipManager manager = ActivateCruise(game);
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Count == CruiseShipManager.MAX_ORDERS / 2, 100));
			CruiseShipContext context = manager.MyContext;
			// The player starts with two visitor slots.
			Assert.Equal(2, context.NumVisitorSlots);

			// The club's leader (the second player) claims an order first: it is gone for this player.
			CruiseShipOrderModel[] orders = manager.CruiseShipOrders.Values.ToArray();
			Assert.Equal("OK", game.Server.CruiseShips.Claim("200", club.Id, orders[0].OrderId));
			bool? claimed = null;
			// The server already marks orders[0] as claimed by the leader. The manager reports
			// false through the callback before ClaimOrder returns, since a null claimed would
			// fail Assert.False.
			manager.ClaimOrder(orders[0], ok => claimed = ok);
			Assert.False(claimed);
			// The failed claim used no slot.
			Assert.True(context.HasAvailableSlot());
			SVUIManager.Instance.CloseAllDialogs();

			manager.ClaimOrder(orders[1], ok => claimed = ok);
			Assert.True(claimed);
			Assert.Equal(orders[1].OrderId, context.Slots[0].MarketEntity.GetOrderId());
			// ClaimedCount counts only the successful claim.
			Assert.Equal(1, context.CurrentCruise.ClaimedCount);

			// The board is refilled; the new order waits out the cruise's order cool down.
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Values.Any(o => o.IsInCooldown), 100));
			// The implicit order sits on the market entity, and its single task gives the item and
			// amount to grant.
			CruiseShipImplicitOrder filled = ((MarketV2EntityCruiseShipOrder)orders[1].GetMarketEntity()).ImplicitOrder;
			OrderTask task = filled.Tasks.Single();
			InventoryHelper.Currency.Add(task.ItemId, task.Amount, "test");
			// held, coins and xp are read after the grant, so each later assert checks a change:
			// the item drops by task.Amount, coins rise by the reward's coin quantity, and xp
			// rises by XpAmount.
			int held = InventoryHelper.Currency.GetCount(task.ItemId), coins = InventoryHelper.Currency.GetCount("coins"), xp = InventoryHelper.Currency.GetCount("xp");
			manager.CompleteOrder(orders[1].OrderId, ok => claimed = ok);
			Assert.True(claimed);
			Assert.Equal(held - task.Amount, InventoryHelper.Currency.GetCount(task.ItemId));

			// The order is a visitor's of the cruise's data, and pays its coins and xp.
			ProtoScriptedOrder shipped = SVProtoDatabase.GetDataByTypeAndId<ProtoOrderboard>("cruise_orders").scriptedOrderSequences.Single(o => o.tasks == task.ItemId + ":" + task.Amount);
			Assert.Equal(shipped.rewards, string.Join(",", filled.Rewards.Select(r => r.ItemId + ":" + r.Quantity)));
			Assert.Equal(coins + filled.Rewards.Single(r => r.ItemId == "coins").Quantity, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(xp + orders[1].XpAmount, InventoryHelper.Currency.GetCount("xp"));
			// The server keys member happiness as cruiseId/clubId/playerId.
			Assert.Equal(50, game.Server.CruiseShips.MemberHappiness["cruise_1/" + club.Id + "/" + SVGameManager.PlayerIDString]);
			Assert.Equal(50, context.CurrentCruise.GuildScore);
			Assert.True(context.HasAvailableSlot());

			// The leader fills theirs too: the club's happiness is both, the player's own stays theirs.
			InventoryHelper.Currency.Add("cash", 5, "test");
			int unused;
			// The leader completes orders[0]; the out value is not checked.
			Assert.Equal("OK", game.Server.CruiseShips.Complete("200", club.Id, orders[0].OrderId, false, out unused));
			// The club's score is expected to reach 100 (50 from each member), while the player's
			// own leaderboard score stays at 50.
			Assert.True(EngineLoop.RunUntil(() => context.CurrentCruise.GuildScore == 100, 400));
			Assert.Equal(50, context.CurrentCruise.TopContributorLeaderboard.TargetPlayerScore);

			// The main screen's panel skips the selected order that cools down, for its cost, and
			// trashes the order of the visitor who waited longest.
			CruiseShipMainViewModel main = OpenMain();
			Transform board = main.transform.Find("OrderBoard/Orders");
			var panel = main.GetComponentInChildren<CruiseShipUpdateableOrderViewModel>();
			Assert.True(EngineLoop.RunUntil(() => board.childCount == CruiseShipManager.MAX_ORDERS / 2, 100));
			// Picks the first board cell whose order is in cooldown. The child indices are mapped
			// through board.GetChild, passed as a method group.
			UICamera.Notify(Enumerable.Range(0, board.childCount).Select(board.GetChild).First(c => c.GetComponent<CruiseShipOrderCellViewModel>().IsInCooldown).gameObject, "OnClick", null);
			string waiting = panel.SelectedOrder.OrderId;
			Tap(panel, "SkipButton");
			Assert.Equal(0, InventoryHelper.Currency.GetCount("cash"));
			// The skipped order is gone from the board.
			Assert.False(manager.CruiseShipOrders.ContainsKey(waiting));

			manager.ClaimOrder(orders[2], ok => claimed = ok);
			manager.ClaimOrder(orders[3], ok => claimed = ok);
			// orders[1] was completed and freed its slot, so claiming orders[2] and orders[3]
			// takes both slots and leaves none free.
			Assert.False(context.HasAvailableSlot());
			// Slot 0 holds orders[2], the earlier of the two claims, and that order is the one
			// trashed: slot 0 cools down and the order leaves the cruise's claimed set.
			Tap(panel, "TrashButton");
			Assert.Equal(VisitorSlotModel.VisitorSlotState.COOLDOWN, context.Slots[0].State);
			Assert.False(context.CurrentCruise.CurrentClaimedOrders.ContainsKey(orders[2].OrderId));
		}
	
		/// <summary>The player claims the order and fills it with the items it asks for.</summary>
		static void FillOrder(CruiseShipManager manager, CruiseShipOrderModel order)
		{
			// The flag starts false and is ANDed with the completion's result, so it ends true
			// only if the claim succeeded and the completion did too. Both callbacks must have run
			// before the assert.
			bool filled = false;
			manager.ClaimOrder(order, ok => filled = ok);
			// The task is read after the claim, and exactly its amount is granted so the
			// completion can take it.
			OrderTask task = ((MarketV2EntityCruiseShipOrder)order.GetMarketEntity()).ImplicitOrder.Tasks.Single();
			InventoryHelper.Currency.Add(task.ItemId, task.Amount, "test");
			manager.CompleteOrder(order.OrderId, ok => filled &= ok);
			Assert.True(filled);
		}

		[Fact]
		public void AClaimedOrdersVisitorStandsOnTheBoardATapOpensItsRequestAndTheDroppedItemsFillItLeavingTheFrameLoopWithoutErrors()
		{
			SVGameManager game = BootInClub(out Club club);
			CruiseShipManager manager = ActivateCruise(game);
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Count == CruiseShipManager.MAX_ORDERS / 2, 100));
			CruiseShipOrderModel order = manager.CruiseShipOrders.Values.First();
			// The claim passes null as its callback.
			manager.ClaimOrder(order, null);
			// After one claim, exactly one spawn node holds a visitor.
			Assert.Single(UnityEngine.Object.FindObjectsOfType<VisitorSpawnNode>(), n => n.IsOccupied);

			// After a restart the board's new nodes take the claimed order's visitor.
			EngineLoop.RunFrames(2);
			EngineLoop.Reset();
			Boot();
			SVUIManager.Instance.CloseAllDialogs();
			manager = CruiseShipManager.Instance;
			// After the reboot, the visitor is found again through the occupied node, and its
			// order id must match.
			VisitorSpawnNode node = UnityEngine.Object.FindObjectsOfType<VisitorSpawnNode>().Single(n => n.IsOccupied);
			Assert.Equal(order.OrderId, node.Visitor.Model.MarketEntity.GetOrderId());

			FarmBoardTests.Tap(FarmBoardTests.ScreenPointOf(node.Visitor.gameObject));
			var request = SVUIManager.Instance.GetOpenDialogByType<VisitorRequestViewModel>();
			GameObject cell = request.GetComponentInChildren<VisitorRequestItemCellViewModel>().gameObject;
			OrderTask task = node.Visitor.Model.Tasks.Single();
			// lastHit is placed on the drop region, so each drag end below lands there.
			UICamera.lastHit = new RaycastHit { point = request.transform.Find("DropRegion").position };

			// Dropped without the items, the request stays open; with them, the visitor's order is filled.
			InventoryHelper.Currency.Remove(task.ItemId, InventoryHelper.Currency.GetCount(task.ItemId), "test");
			UICamera.Notify(cell, "OnDrag", Vector2.zero);
			UICamera.Notify(cell, "OnDragEnd", null);
			EngineLoop.RunFrames(2);
			// The failed drop leaves the visitor in place.
			Assert.True(node.IsOccupied);
			// The count must return to 0 after the drop, so the fill takes all that is granted
			// here.
			InventoryHelper.Currency.Add(task.ItemId, task.Quantity, "test");
			UICamera.Notify(cell, "OnDrag", Vector2.zero);
			UICamera.Notify(cell, "OnDragEnd", null);
			EngineLoop.RunFrames(2);
			Assert.Equal(0, InventoryHelper.Currency.GetCount(task.ItemId));
			Assert.True(manager.MyContext.ExcursionOrderHistory.Single().Fulfilled);
			Assert.False(node.IsOccupied);

			// The player reads the message of the level the order reached and closes the request while its icon flies: no errors follow.
			System.IO.TextWriter stderr = Console.Error;
			// Console.Error goes to a StringWriter for the 60 frames and is restored before the
			// asserts, so later output goes back to the real stream. Any text written in between
			// fails the test.
			var errors = new System.IO.StringWriter();
			Console.SetError(errors);
			TapDialogButton("The Weekly Rally has begun!");
			// Escape closes the request while its icon is still flying.
			Input.PressKey(KeyCode.Escape);
			EngineLoop.RunFrames(60);
			Console.SetError(stderr);
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<VisitorRequestViewModel>());
			Assert.Equal("", errors.ToString());
		}

		/// <summary>The main screen's cell of a visitor slot in that state.</summary>
		static VisitorExcursionCellViewModel SlotCell(CruiseShipMainViewModel main, VisitorSlotModel.VisitorSlotState state, int slot = -1)
		{
			// slot defaults to -1, which matches any slot number; a value of 0 or more also pins
			// the slot. Cells are searched again every frame for up to 60 frames, so a cell is
			// found once its state changes to the one asked for.
			Transform slots = main.transform.Find("Excursion/Visitors");
			VisitorExcursionCellViewModel cell = null;
			Assert.True(EngineLoop.RunUntil(() => (cell = slots.GetComponentsInChildren<VisitorExcursionCellViewModel>().FirstOrDefault(c => c.State == state && (slot < 0 || c.SlotNumber == slot))) != null, 60));
			return cell;
		}

		[Fact]
		public void PressingAWantedItemShowsItsTooltipWhoseCraftButtonGoesToTheFieldThatGrowsIt()
		{
			SVGameManager game = BootInClub(out Club club);
			CruiseShipManager manager = ActivateCruise(game);
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Count == CruiseShipManager.MAX_ORDERS / 2, 100));
			// Uses the test's manager. It finds a board order whose single task asks for itemId,
			// claims it, taps that visitor and returns the request's item cell. First throws if no
			// board order wants the item.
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
			// OnPress true holds the press down; the tooltip is expected to exist only until
			// OnPress false.
			UICamera.Notify(cell, "OnPress", true);
			TitledTooltip tooltip = cell.GetComponentInChildren<TitledTooltip>();
			Assert.IsNotType<TitledTooltipRevamp>(tooltip);
			// This Equals overload takes the anchor object, the title and the body text, and
			// checks all three in one call.
			Assert.True(tooltip.Equals(cell.transform.Find("TooltipAnchor").gameObject, "Egg", "Laid by the hens."));
			UICamera.Notify(cell, "OnPress", false);
			EngineLoop.RunFrames(1);
			Assert.Null(cell.GetComponentInChildren<TitledTooltip>());
			// The egg request is closed before the next visitor is tapped, so that tap reaches the
			// next visitor.
			SVUIManager.Instance.CloseAllDialogs();
			EngineLoop.RunFrames(1);

			// Wheat grows in the wheat fields: its tooltip's craft button goes to one.
			cell = OpenTheRequestOfAVisitorWanting("wheat");
			UICamera.Notify(cell, "OnPress", true);
			var revamp = cell.GetComponentInChildren<TitledTooltipRevamp>();
			Assert.Equal("sheaf of wheat", revamp.Title);
			Assert.Equal("Craft", revamp.ButtonText);
			UICamera.Notify(revamp.transform.Find("CraftButton").gameObject, "OnClick", null);
			// Sixty frames let the dialogs close and the camera move. The check then expects a
			// crop stage whose x and y exactly equal the camera's; z is ignored.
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
			string hard = GameProtoDatabase.GetHardCostCurrencyName();
			// All hard currency is removed, so the first purchase has nothing to pay with.
			InventoryHelper.Currency.Remove(hard, InventoryHelper.Currency.GetCount(hard), "test");

			// The main screen's excursion lists the player's visitor slots, the next one to buy among them.
			CruiseShipMainViewModel main = OpenMain();
			VisitorExcursionCellViewModel next = SlotCell(main, VisitorSlotModel.VisitorSlotState.LOCKED);
			Tap(next, "AddSlotButton");
			// Without currency, the tap leaves the slot locked.
			Assert.Equal(VisitorSlotModel.VisitorSlotState.LOCKED, next.State);
			// Exactly the slot's cost is granted, so the purchase leaves 0.
			InventoryHelper.Currency.Add(hard, next.SlotCost, "test");
			Tap(next, "AddSlotButton");
			// A second tap on the same slot, now empty, must not charge again: the balance stays 0
			// and the slot count stays 3.
			Tap(SlotCell(main, VisitorSlotModel.VisitorSlotState.EMPTY, next.SlotNumber), "AddSlotButton");
			Assert.Equal(VisitorSlotModel.VisitorSlotState.EMPTY, next.State);
			Assert.Equal(3, context.NumVisitorSlots);
			Assert.Equal(0, InventoryHelper.Currency.GetCount(hard));

			// The order panel claims the board's first order into a slot and trashes it: the slot cools down for the cruise's time.
			UICamera.Notify(main.transform.Find("OrderBoard/Orders").GetChild(0).gameObject, "OnClick", null);
			Tap(main.transform.Find("OrderPanel"), "ClaimButton");
			Tap(main.transform.Find("OrderPanel"), "TrashButton");
			main = OpenMain();
			VisitorExcursionCellViewModel cooling = SlotCell(main, VisitorSlotModel.VisitorSlotState.COOLDOWN);
			// Skipping the cooldown costs 10 hard currency. With 0 held, the tap changes nothing.
			Assert.Equal(10, cooling.CooldownSkipCost);
			Tap(cooling, "SkipCooldownButton");
			Assert.Equal(VisitorSlotModel.VisitorSlotState.COOLDOWN, cooling.State);

			// The slot still cools down after a restart.
			EngineLoop.RunFrames(2);
			EngineLoop.Reset();
			Boot();
			cooling = SlotCell(OpenMain(), VisitorSlotModel.VisitorSlotState.COOLDOWN);
			// Exactly 10 is granted, and two taps end with the slot empty and 0 left, so the
			// second tap charges nothing.
			InventoryHelper.Currency.Add(hard, 10, "test");
			Tap(cooling, "SkipCooldownButton");
			Tap(cooling, "SkipCooldownButton");
			Assert.Equal(VisitorSlotModel.VisitorSlotState.EMPTY, cooling.State);
			Assert.Equal(0, InventoryHelper.Currency.GetCount(hard));
		}

		[Fact]
		public void TheClubGoalAndStatsShowTheClubsAndPlayersHappinessThePersonalGoalAndAReachedMilestonePayOnce()
		{
			SVGameManager game = BootInClub(out Club club);
			CruiseShipManager manager = ActivateCruise(game);
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Count == CruiseShipManager.MAX_ORDERS / 2, 100));
			CruiseShipOrderModel[] orders = manager.CruiseShipOrders.Values.ToArray();
			// The player fills orders[0] for 50 happiness, and the leader claims and completes
			// orders[1] through the server for another 50.
			FillOrder(manager, orders[0]);
			Assert.Equal("OK", game.Server.CruiseShips.Claim("200", club.Id, orders[1].OrderId));
			Assert.Equal("OK", game.Server.CruiseShips.Complete("200", club.Id, orders[1].OrderId, false, out int added));
			// The leader's completed-orders member value is set to 1 directly and the members are
			// refreshed, so the stats show one order for each member.
			Assert.Equal("SUCCESS", game.Server.Guilds.SetMemberValues("200", club.Id, new Dictionary<string, object> { { AllianceMemberInfo.CruiseOrdersKey, 1 } }, null));
			AllianceManager.CurrentAlliance.RefreshMembers(null);

			// The main screen's goal panel shows the club's and the player's happiness; its button opens the stats.
			TapDialogButton("The Weekly Rally has begun!");
			CruiseShipMainViewModel main = OpenMain();
			var goal = main.GetComponentInChildren<CruiseShipClubGoalViewModel>();
			// Waits up to 400 frames for the club's 100 and the player's 50. GuildProgress 0.25 is
			// 100 out of a goal of 400, and the score string is padded to eight digits, so 100
			// reads "00000100".
			Assert.True(EngineLoop.RunUntil(() => goal.GetGuildHappiness == 100 && goal.GetPlayerHappiness == 50, 400));
			Assert.Equal("00000100", goal.GuildHappinessWithLeadingZeroes);
			Assert.Equal(0.25f, goal.GuildProgress);
			// One order from the player is below the minimum.
			Assert.False(goal.MinOrdersRequirementMet);

			UICamera.Notify(main.transform.Find("StatsButton").gameObject, "OnClick", null);
			var stats = Opened<CruiseShipStatsViewModel>();
			Assert.Equal(orders[0].OrderId, stats.PersonalOrders.Single().OrderId);
			Assert.True(stats.PersonalOrders.Single().Fulfilled);
			Assert.Equal(new[] { 1, 1 }, stats.ClubMembers.Select(m => m.OrdersCompleted));
			// Ids are sorted on both sides, so the comparison does not depend on member order.
			Assert.Equal(new[] { "200", SVGameManager.PlayerIDString }.OrderBy(id => id), stats.ClubMembers.Select(m => m.Id).OrderBy(id => id));
			Tap(stats, "ClubTabButton");
			Assert.False(stats.ShowPersonalStats);
			Tap(stats, "CloseButton");
			Tap(main, "CloseButton");
			EngineLoop.RunFrames(1);
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<CruiseShipStatsViewModel>());
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<CruiseShipMainViewModel>());

			// A second order meets the minimum; the third, the personal goal, pays its reward once collected.
			FillOrder(manager, orders[2]);
			// The goal panel captured earlier is read again after its screen closed; two filled
			// orders now meet the minimum.
			Assert.True(goal.MinOrdersRequirementMet);
			int coins = InventoryHelper.Currency.GetCount("coins"), cash = InventoryHelper.Currency.GetCount("cash");
			FillOrder(manager, orders[3]);
			// coins is read again after the third fill, so the +50 measures only the collected
			// reward. cash is not read again, so the +2 covers the fill and the collect together.
			coins = InventoryHelper.Currency.GetCount("coins");
			Tap(Opened<CruiseShipExcursionRewardViewModel>(), "CollectButton");
			Assert.Equal(new[] { coins + 50, cash + 2 }, new[] { InventoryHelper.Currency.GetCount("coins"), InventoryHelper.Currency.GetCount("cash") });
			EngineLoop.RunFrames(1);
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<CruiseShipExcursionRewardViewModel>());

			// The cruise's end pays the milestones the club's 200 of 400 reached, once.
			coins = InventoryHelper.Currency.GetCount("coins");
			int eggs = InventoryHelper.Currency.GetCount("egg");
			// A minute past seven days later ends the cruise. The 200 extra frames let the
			// milestone rewards land before the +30 coins and +2 eggs are checked.
			SetServerTime(game, CruiseStart + 7 * 86400 + 60);
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipLeaderboardRewardsState, 200));
			EngineLoop.RunFrames(200);
			Assert.Equal(new[] { coins + 30, eggs + 2 }, new[] { InventoryHelper.Currency.GetCount("coins"), InventoryHelper.Currency.GetCount("egg") });
			// The flag counts the player's three filled orders: orders[0], [2] and [3].
			Assert.Equal(3, InventoryHelper.GetFlag("CruiseShipOrdersCompleted"));
		}
	
		[Fact]
		public void TheClubGoalsInviteMoreButtonOpensTheExcursionTab()
		{
			SVGameManager game = BootInClub(out Club club);
			ActivateCruise(game);
			CruiseShipMainViewModel main = OpenMain();
			// The main screen does not open on the excursion tab; the club goal's invite button
			// switches to it.
			Assert.False(main.ShowExcursionTab);
			Tap(main.transform.Find("ClubGoal"), "InviteMoreButton");
			Assert.True(main.ShowExcursionTab);
		}

		[Fact]
		public void TheStatsOpenedAfterThePlayerLeftTheClubListNoClubMembers()
		{
			SVGameManager game = BootInClub(out Club club);
			ActivateCruise(game);
			CruiseShipMainViewModel main = OpenMain();
			Assert.Equal("SUCCESS", game.Server.Guilds.Leave(SVGameManager.PlayerIDString, club.Id));
			AllianceManager.Refresh(null);
			// Leaving happens on the server and Refresh brings it to the client. The manager must
			// drop its current cruise within 60 frames, and the stats opened from the still-open
			// main screen then list no members.
			Assert.True(EngineLoop.RunUntil(() => CruiseShipManager.Instance.MyContext.CurrentCruise == null, 60));
			Tap(main, "StatsButton");
			Assert.Empty(Opened<CruiseShipStatsViewModel>().ClubMembers);
		}

		[Fact]
		public void TheExcursionsOptInButtonClosesTheCruiseAndOpensTheClubDialog()
		{
			SVGameManager game = BootInClub(out Club club);
			ActivateCruise(game);
			// The clubs open at level 2; the level-up starts the Weekly Rally, whose intro is read.
			InventoryHelper.Currency.Add("xp", 35, "test");
			TapDialogButton("The Weekly Rally has begun!");
			Tap(OpenMain().transform.Find("Excursion"), "OptInButton");
			BeachClubDialog dialog = Opened<BeachClubDialog>();
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<CruiseShipMainViewModel>());
			// The club dialog opens on the player's own club view.
			Assert.Equal(BeachClubDialog.ViewState.MyClub, dialog.CurrentView);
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
			// The player fills one order and claims another; two frames run before Reset, as in
			// the other restarts.
			EngineLoop.RunFrames(2);

			EngineLoop.Reset();
			Boot();
			manager = CruiseShipManager.Instance;
			Assert.IsType<CruiseShipActiveState>(manager.GetState());
			CruiseShipContext context = manager.MyContext;
			Assert.Equal("cruise_1", context.CurrentCruise.Id);
			Assert.Equal("cruise_league_bronze", context.CurrentCruise.LeagueId);
			Assert.Equal(2, context.CurrentCruise.ClaimedCount);
			// Both counters survive the reboot: two claims and one completion.
			Assert.Equal(1, context.CurrentCruise.CompletedCount);
			Assert.Equal(orders[0].OrderId, context.ExcursionOrderHistory.Single(o => o.Fulfilled).OrderId);
			Assert.Equal(orders[1].OrderId, context.Slots[0].MarketEntity.GetOrderId());
			Assert.True(context.CurrentCruise.CurrentClaimedOrders.ContainsKey(orders[1].OrderId));
			// Two slots with one occupied leave 1 free.
			Assert.Equal(1, context.NumVisitorSlots - context.Slots.Count(s => s.MarketEntity != null));
			Assert.NotNull(manager.finalRewards);

			// Once the club is known again, its board and leaderboards are read again.
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Count == CruiseShipManager.MAX_ORDERS / 2, 200));
			Assert.True(EngineLoop.RunUntil(() => context.CurrentCruise.AreLeaderboardsInitialized(false), 300));
			// The score read back is 50, from the one filled order.
			Assert.Equal(50, context.CurrentCruise.GuildScore);
		}

		[Fact]
		public void ACruiseThatEndsWhileThePlayerIsAwayPaysTheClubsPlacementLeagueAndMilestoneRewardsOnceAtTheNextStart()
		{
			SVGameManager game = BootInClub(out Club club);
			// A rival club posts 60 on cruise_1's guild leaderboard, so this club's final 250
			// places first against it.
			game.Server.Leaderboards.Post("cruise_guild---cruise_1", 0, "club_rival", 60);
			CruiseShipManager manager = ActivateCruise(game);
			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Count == CruiseShipManager.MAX_ORDERS / 2, 100));
			CruiseShipOrderModel[] orders = manager.CruiseShipOrders.Values.ToArray();
			FillOrder(manager, orders[0]);
			FillOrder(manager, orders[1]);
			// The Weekly Rally's intro, read, shows no more.
			TapDialogButton("The Weekly Rally has begun!");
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
			// The placement screen is expected to open on its own after boot, within 300 frames.
			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.GetOpenDialogByType<CruiseShipRewardsPhase3ViewModel>() != null, 300));
			var placement = SVUIManager.Instance.GetOpenDialogByType<CruiseShipRewardsPhase3ViewModel>();
			Assert.Equal(1, placement.Rank);
			Assert.Equal(250, placement.Score);
			Tap(placement, "ContinueButton");
			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.GetOpenDialogByType<CruiseShipRewardsPhase4ViewModel>() != null, 60));
			var league = SVUIManager.Instance.GetOpenDialogByType<CruiseShipRewardsPhase4ViewModel>();
			Assert.Equal("Promote", league.LeaguePromotionState);
			Tap(league, "CollectButton");
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipCooldownState, 100));

			// The club's 250 of 400 reach two milestones; first place pays its reward and the promotion its own.
			int[] paid = { coins + 30, eggs + 2, cash + 25, tickets + 3 };
			// held is a lambda, so the same read in the same order (coins, egg, cash, tickets)
			// runs before and after the second reboot. Equal results show nothing was paid twice.
			Func<int[]> held = () => new[] { "coins", "egg", "cash", "tickets" }.Select(InventoryHelper.Currency.GetCount).ToArray();
			Assert.Equal(paid, held());
			EngineLoop.RunFrames(2);
			EngineLoop.Quit();
			EngineLoop.Reset();
			Boot();
			EngineLoop.RunFrames(300);
			// After another 300 frames, the manager is expected to still be in cooldown.
			Assert.IsType<CruiseShipCooldownState>(CruiseShipManager.Instance.GetState());
			Assert.Equal(paid, held());
		}
	
		[Fact]
		public void TheCruisesEndShowsTheClubsPlaceAndLeagueChangePaysTheirRewardsOnceAndCleansUpForTheNext()
		{
			SVGameManager game = BootInClub(out Club club);
			game.Server.Leaderboards.Post("cruise_guild---cruise_1", 0, "club_rival", 60);
			CruiseShipManager manager = ActivateCruise(game);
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
			// Score 100 is the two fills at 50 each. The board holds two guilds: this club, and
			// the rival with 60.
			Assert.Equal(100, placement.Score);
			Assert.Equal(2, placement.NumGuildsInLeaderboard);
			Assert.Equal("cruise_league_silver", placement.NextLeagueName);
			Tap(placement, "ContinueButton");

			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.GetOpenDialogByType<CruiseShipRewardsPhase4ViewModel>() != null, 60));
			var league = SVUIManager.Instance.GetOpenDialogByType<CruiseShipRewardsPhase4ViewModel>();
			Assert.Equal("Promote", league.LeaguePromotionState);
			Assert.Equal("Silver Cruise League", league.NextLeagueName);
			// No cash is paid while the league screen shows. The +25 arrives only after Collect,
			// once the manager is in cooldown.
			Assert.Equal(cash, InventoryHelper.Currency.GetCount("cash"));
			Tap(league, "CollectButton");

			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipCooldownState, 100));
			EngineLoop.RunFrames(100);
			Assert.Equal(cash + 25, InventoryHelper.Currency.GetCount("cash"));
			Assert.Equal(tickets + 3, InventoryHelper.Currency.GetCount("tickets"));
			Assert.Null(manager.MyContext.CurrentCruise);
			Assert.Equal("cruise_1", manager.MyContext.LastCruise.Id);
			Assert.Equal("cruise_league_silver", manager.MyContext.ClubLeagueId);
			// After the cleanup, the cruise has moved to LastCruise, the club's league is silver
			// and the order history is empty for the next cruise.
			Assert.Empty(manager.MyContext.ExcursionOrderHistory);
		}
	
		[Fact]
		public void ACruiseThatEndsWhileTheConnect4EventRunsLeavesTheConnect4PointsAlone()
		{
			SVGameManager game = BootInClub(out Club club);
			CruiseShipManager manager = ActivateCruise(game);
			// After the 210 xp grant, the rally's intro is expected; it is tapped away before the
			// c4_bingo screen opens.
			InventoryHelper.Currency.Add("xp", 210, "test");
			SVUIManager.Instance.CloseAllDialogs();
			TapDialogButton("The Weekly Rally has begun!");
			EngineLoop.RunFrames(1);
			var board = EventBoardPlay.OpenEventScreen("c4_bingo").GetComponentInChildren<Connect4EventV2_OrderBoardViewModel>();
			// Filling the first Connect 4 offer earns the c4_points checked at the end.
			Tap(board.GetComponentsInChildren<Connect4EventV2_OrderBoardOfferViewModel>()[0], "FillButton");
			SVUIManager.Instance.CloseAllDialogs();

			SetServerTime(game, CruiseStart + 7 * 86400 + 60);
			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.GetOpenDialogByType<LeaderboardEventV2_RewardDialogViewModel>() != null, 300));
			UICamera.Notify(SVUIManager.Instance.GetOpenDialogByType<LeaderboardEventV2_RewardDialogViewModel>().transform.Find("CollectButton").gameObject, "OnClick", null);
			Tap(Opened<CruiseShipRewardsPhase3ViewModel>(), "ContinueButton");
			Tap(Opened<CruiseShipRewardsPhase4ViewModel>(), "CollectButton");
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipCooldownState, 100));
			Assert.Equal("Connect4EventV2ActiveState", StateMachineManager.GetStateName("c4_bingo"));
			Assert.Equal(2, InventoryHelper.Currency.GetCount("c4_points"));
			// After the cruise ends, the Connect 4 event must still be active with its 2 points,
			// and no items-cleaned-up dialog is open or queued.
			Assert.False(SVUIManager.Instance.IsDialogTypeOpenOrQueued<ItemsCleanedUpViewModel>());
		}
	
		[Fact]
		public void OutsideAClubTheDockShowsTheLockInAClubTheCountdownAndLeavingTheClubResetsIt()
		{
			SVGameManager game = Boot();
			SVUIManager.Instance.CloseAllDialogs();
			EngineLoop.RunFrames(2);
			// Outside a club, the manager is not started, and tapping the dock opens the locked
			// panel.
			Assert.IsType<CruiseShipNotStartedState>(CruiseShipManager.Instance.GetState());
			TapDock();
			GenericLockedPanel locked = SVUIManager.Instance.GetOpenDialogByType<GenericLockedPanel>();
			Assert.Equal(GenericLockedPanel.IconType.CruiseShip, locked.Icon);
			Assert.Equal("Cruise Ship", locked.Title);
			SVUIManager.Instance.CloseAllDialogs();

			var club = new Club { Name = "Sunny Club", Description = "Sun and sand", Banner = "flag_02", Language = "en_US", MedianBuckets = new int[3] };
			Assert.Equal("SUCCESS", game.Server.Guilds.Create("200", club));
			AllianceManager.JoinAlliance(new AllianceInfo(new GuildDataModel { GuildId = club.Id }), null);
			CruiseShipManager manager = CruiseShipManager.Instance;
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipCooldownState, 100));

			// In a club, the dock opens the cruise's screen, which counts down to the next cruise.
			TapDock();
			long left = Opened<CruiseShipMainViewModel>().GetComponentInChildren<CruiseShipExcursionViewModel>().TimeUntilNextCruise;
			// The countdown may differ from CruiseStart minus server time by one second either
			// way, to allow for the time between the two reads.
			Assert.InRange(CruiseStart - NetStatus.ServerTime - left, -1, 1);
			SetServerTime(game, CruiseStart + 60);
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipIntroState, 200));

			Assert.Equal("SUCCESS", game.Server.Guilds.Leave(SVGameManager.PlayerIDString, club.Id));
			AllianceManager.Refresh(null);
			// Leaving the club during the intro returns the manager to not started and drops the
			// current cruise; the 200 extra frames check that it stays there.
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
			// The boost costs 20, so the 30 cash granted leave 10.
			Assert.Equal("20", boost.PurchaseCost);
			Assert.False(manager.IsCruiseBoostActive());

			boost.AddBoostToInventory();
			Assert.Equal(10, InventoryHelper.Currency.GetCount("cash"));
			// The boost item is used at once, leaving none in the inventory.
			Assert.Equal(0, InventoryHelper.Currency.GetCount(CruiseShipManager.CRUISE_BOOST_ITEM));
			Assert.True(manager.IsCruiseBoostActive());
			FillOrder(manager, orders[0]);
			// While the boost is active, one order adds 100 instead of 50.
			Assert.Equal(100, manager.MyContext.CurrentCruise.GuildScore);

			// An hour past the cruise's first minute the boost is no longer active, so orders[1]
			// adds only 50 on the server: 100 + 50 = 150.
			SetServerTime(game, CruiseStart + 60 + 3600);
			Assert.False(manager.IsCruiseBoostActive());
			FillOrder(manager, orders[1]);
			Assert.Equal(150, game.Server.CruiseShips.MemberHappiness["cruise_1/" + club.Id + "/" + SVGameManager.PlayerIDString]);
			// Cash stays at 10, so the boost was paid for once.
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
			// Both slots are taken, so the third claim reports false, and the server still lists
			// the order as ACTIVE.
			Assert.False(claimed);
			Assert.Equal("ACTIVE", game.Server.Market.Find(orders[2].OrderId).State);

			Assert.True(EngineLoop.RunUntil(() => manager.CruiseShipOrders.Values.Any(o => o.IsInCooldown), 100));
			CruiseShipOrderModel waiting = manager.CruiseShipOrders.Values.First(o => o.IsInCooldown);
			manager.SkipOrder(waiting.OrderId, ok => claimed = ok);
			// The skip reports false. The server keeps the order ACTIVE, and the order stays on
			// the board.
			Assert.False(claimed);
			Assert.Equal("ACTIVE", game.Server.Market.Find(waiting.OrderId).State);
			Assert.True(manager.CruiseShipOrders.ContainsKey(waiting.OrderId));
		}
	}
}
