using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class Connect4EventTests : EngineTest
	{
		const string EventId = "c4_bingo";

		/// <summary>
		/// Returns the current state name of the event's machine; tests compare it with state class
		/// names.
		/// </summary>
		static string State()
		{
			return StateMachineManager.GetStateName(EventId);
		}

		static void MoveServerTimeTo(SVGameManager game, long time)
		{
			// Sets the offset so that server time equals the given Unix time: offset = target −
			// current UTC seconds.
			game.Server.TimeOffsetSeconds = time - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		const string IntroText = "Bingo is here! Fill the orders on its board to complete lines and win prizes.";

		/// <summary>Taps the button of the open dialog that carries the view model.</summary>
		static void Tap<T>(string button) where T : Component
		{
			UICamera.Notify(SVUIManager.Instance.GetOpenDialogByType<T>().transform.Find(button).gameObject, "OnClick", null);
		}

		/// <summary>Boots, opens the shipped event on the server's clock and plays its intro tutorial by its tap.</summary>
		static Connect4EventV2Manager.EventContext StartEvent(SVGameManager game)
		{
			// Sixty seconds past the start puts the clock inside the event's window, and two
			// frames let the machine reach the tutorial before its message is read.
			MoveServerTimeTo(game, Connect4EventV2Manager.Instance.Connect4Context.StartTimestamp + 60);
			EngineLoop.RunFrames(2);
			TapMessage(IntroText);
			return Connect4EventV2Manager.Instance.Connect4Context;
		}

		[Fact]
		public void AShippedConnect4EventOpensAtItsStartTimeAndRunsItsTutorialThenItsFirstPhase()
		{
			SVGameManager game = Boot();
			Assert.Equal("Connect4EventV2NotStartedState", State());
			// Sixty seconds before the start the machine stays in the not-started state.
			MoveServerTimeTo(game, Connect4EventV2Manager.Instance.Connect4Context.StartTimestamp - 60);
			EngineLoop.RunFrames(2);
			Assert.Equal("Connect4EventV2NotStartedState", State());

			MoveServerTimeTo(game, Connect4EventV2Manager.Instance.Connect4Context.StartTimestamp + 60);
			EngineLoop.RunFrames(2);
			Assert.Equal("Connect4EventV2TutorialState", State());
			Assert.True(SVQuestManager.isQuestActive("c4_intro"));
			Assert.True(Connect4EventV2Manager.Instance.FTUEStarted);

			TapMessage(IntroText);
			Assert.True(SVQuestManager.isQuestCompleted("c4_intro"));
			Assert.Equal("Connect4EventV2ActiveState", State());
			Assert.Equal(PhaseStates.InProgress, Connect4EventV2Manager.Instance.Connect4Context.CurrentPhase.state);
			Assert.Equal("c4_board_2", Connect4EventV2Manager.Instance.Connect4Context.OfferSetManager.ActiveOfferSet.Id);
		}

		[Fact]
		public void TheIntroLeftOpenAtQuitShowsAgainAndEndsTheTutorialWhenRead()
		{
			// The tutorial starts but its message is left unread before quitting, so the reboot
			// has to restore the tutorial state.
			MoveServerTimeTo(Boot(), Connect4EventV2Manager.Instance.Connect4Context.StartTimestamp + 60);
			EngineLoop.RunFrames(3);
			EngineLoop.Quit();
			EngineLoop.Reset();

			Boot();
			Assert.Equal("Connect4EventV2TutorialState", State());
			TapMessage(IntroText);
			Assert.Equal("Connect4EventV2ActiveState", State());
		}

		/// <summary>Reaches the event board's level and opens the event's main screen from the board on the farm: its order board.</summary>
		static Connect4EventV2_OrderBoardViewModel OpenBoard()
		{
			// 210 xp reaches the event board's level. After dialogs close, the rally message that
			// shows is read before the event screen is opened.
			InventoryHelper.Currency.Add("xp", 210, "test");
			SVUIManager.Instance.CloseAllDialogs();
			EngineLoop.RunFrames(1);
			TapMessage("The Weekly Rally has begun! Earn its points this week to reach its rewards.");
			return EventBoardPlay.OpenEventScreen(EventId).GetComponentInChildren<Connect4EventV2_OrderBoardViewModel>();
		}

		static void Tap(Component cell, string button)
		{
			UICamera.Notify(cell.transform.Find(button).gameObject, "OnClick", null);
		}

		[Fact]
		public void TheEventBoardOpensTheBoardWhoseOffersFillOnlyWithTheItemsHeld()
		{
			Connect4EventV2Manager.EventContext context = StartEvent(Boot());
			Connect4EventV2_OrderBoardViewModel board = OpenBoard();
			Connect4EventV2_OrderBoardOfferViewModel[] cells = board.GetComponentsInChildren<Connect4EventV2_OrderBoardOfferViewModel>();
			// The board has 16 offer cells, and every one asks for wheat.
			Assert.Equal(16, cells.Length);
			Assert.All(cells, cell => Assert.Equal("wheat", cell.getItemId));
			Connect4Offer offer = context.OfferSetManager.ActiveOfferSet.Offers[0];
			// Removes all wheat so the first fill has nothing to give.
			InventoryHelper.Currency.Remove("wheat", InventoryHelper.Currency.GetCount("wheat"), "test");

			// With no wheat the fill leaves the offer incomplete and pays no points; the 60 frames
			// let any fill sequence play out.
			Tap(cells[0], "FillButton");
			EngineLoop.RunFrames(60);
			Assert.Equal(Connect4OfferState.Incomplete, offer.State);
			Assert.Equal(0, InventoryHelper.Currency.GetCount("c4_points"));

			// With 3 wheat held, the fill takes 2, leaving 1, and pays 2 points.
			InventoryHelper.Currency.Add("wheat", 3, "test");
			Tap(cells[0], "FillButton");
			EngineLoop.RunFrames(60);
			Assert.Equal(Connect4OfferState.Complete, offer.State);
			Assert.Equal(1, InventoryHelper.Currency.GetCount("wheat"));
			Assert.Equal(2, InventoryHelper.Currency.GetCount("c4_points"));
		}

		[Fact]
		public void TheBoardsBuyThroughChargesOnceForABoard()
		{
			Connect4EventV2Manager.EventContext context = StartEvent(Boot());
			Connect4EventV2_OrderBoardViewModel board = OpenBoard();
			// Sets cash to exactly 65; a single charge of 30 leaves the 35 asserted below.
			InventoryHelper.Currency.Add("cash", 65 - InventoryHelper.Currency.GetCount("cash"), "test");

			// Taps buy-through twice and confirms whenever a confirm dialog opens; the final cash
			// shows only one charge.
			for (int tap = 0; tap < 2; tap++)
			{
				Tap(board, "BuyThroughButton");
				SVGenericMultifunctionDialog confirm = SVUIManager.Instance.GetOpenDialogByType<SVGenericMultifunctionDialog>();
				if (confirm != null)
				{
					UICamera.Notify(confirm.transform.Find("Button0").gameObject, "OnClick", null);
				}
			}
			Assert.Equal(35, InventoryHelper.Currency.GetCount("cash"));
			Assert.True(context.OfferSetManager.ActiveOfferSet.DidBuythrough);
		}

		[Fact]
		public void FillingARowSolvesTheBoardGrantsTheSubRewardWithTheSetsPointsAndLoadsTheNextSet()
		{
			Connect4EventV2Manager.EventContext context = StartEvent(Boot());
			Connect4OfferSet board = context.OfferSetManager.ActiveOfferSet;
			int coins = InventoryHelper.Currency.GetCount("coins");
			// Eight wheat covers four offers that take 2 wheat each, as the final count of 0
			// shows.
			InventoryHelper.Currency.Add("wheat", 8, "test");

			// Selling offers 0 to 3 completes one line; each sale pays its own Points, 8 in all.
			foreach (Connect4Offer offer in board.Offers.Take(4))
			{
				Connect4EventV2PurchaseManager.SellOffer(context, offer, Vector3.zero, offer.Points, false);
			}
			// Ninety frames let the machine leave the active state for the sub-reward state.
			EngineLoop.RunFrames(90);
			Assert.Equal("Connect4EventV2SubRewardState", State());
			Assert.Equal(1, board.NumConnect4s);
			Assert.Equal(0, InventoryHelper.Currency.GetCount("wheat"));
			Assert.Equal(8, InventoryHelper.Currency.GetCount("c4_points"));

			Assert.Contains(SVUIManager.Instance.GetOpenDialogs(), d => d.DialogId == "Bingo_EndOfRound_Reward");
			Tap<Connect4EventV2SubRewardViewModel>("CollectButton");

			Assert.Equal("Connect4EventV2ActiveState", State());
			// Collecting adds the set's 5 points to the 8 earned. Coins rise by 4 for each of the
			// four offers, plus 10 from the chest.
			Assert.Equal(8 + 5, InventoryHelper.Currency.GetCount("c4_points"));
			Assert.Equal(coins + 4 * 4 + 10, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(1, Connect4EventV2Manager.Instance.SingleBingoCount);
			// The solved set is replaced by c4_board_1, with no offer yet complete.
			Assert.Equal("c4_board_1", context.OfferSetManager.ActiveOfferSet.Id);
			Assert.DoesNotContain(context.OfferSetManager.ActiveOfferSet.Offers, o => o.State == Connect4OfferState.Complete);
		}

		[Fact]
		public void ASolvedBoardsChestLeftUncollectedAtARestartIsStillPaidByItsButton()
		{
			Connect4EventV2Manager.EventContext context = StartEvent(Boot());
			InventoryHelper.Currency.Add("wheat", 8, "test");
			foreach (Connect4Offer offer in context.OfferSetManager.ActiveOfferSet.Offers.Take(4))
			{
				Connect4EventV2PurchaseManager.SellOffer(context, offer, Vector3.zero, offer.Points, false);
			}
			EngineLoop.RunFrames(90);
			Assert.Equal("Connect4EventV2SubRewardState", State());
			// Points and coins are read after the sales, so only the chest's payout is measured
			// after the restart.
			int points = InventoryHelper.Currency.GetCount("c4_points");
			int coins = InventoryHelper.Currency.GetCount("coins");

			EngineLoop.Quit();
			EngineLoop.Reset();
			Boot();
			Assert.Equal("Connect4EventV2SubRewardState", State());
			Assert.Contains(SVUIManager.Instance.GetOpenDialogs(), d => d.DialogId == "Bingo_EndOfRound_Reward");
			Tap<Connect4EventV2SubRewardViewModel>("CollectButton");
			Assert.Equal(points + 5, InventoryHelper.Currency.GetCount("c4_points"));
			Assert.Equal(coins + 10, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal("Connect4EventV2ActiveState", State());
		}

		[Fact]
		public void TheEventsStateAndScoreSurviveARestartAndItsExpressionAnswersFromTheMachine()
		{
			SVGameManager game = Boot();
			StartEvent(game);
			// Adding 25 points moves the machine into the reward state inside the Add call itself,
			// since the state is checked before any frame runs.
			InventoryHelper.Currency.Add("c4_points", 25, "test");
			Assert.Equal("Connect4EventV2RewardState", State());
			EngineLoop.RunFrames(1);

			EngineLoop.Reset();
			// The reboot follows a reset without a quit, and the reward state and score of 25 are
			// restored.
			Boot();
			new GameObject("Camera").AddComponent<Camera>();
			Assert.Equal("Connect4EventV2RewardState", State());
			Assert.Equal(25, Connect4EventV2Manager.Instance.Connect4Context.currentScore);
			Assert.True(new ProtoExpression("isStateMachineActiveForMe('c4_bingo')").EvaluateOrDefault(false));
			Tap<Connect4EventV2_RewardViewModel>("CollectButton");
			// Collecting the reward moves to phase index 1 and back to the active state.
			Assert.Equal(1, Connect4EventV2Manager.Instance.Connect4Context.PhaseIndex);
			Assert.Equal("Connect4EventV2ActiveState", State());
		}
	

		[Fact]
		public void APhasesScoreOpensItsRewardWhichGrantsOnceAndAfterTheLastPhaseTheEventEndsAndIsCleanedUp()
		{
			SVGameManager game = Boot();
			new GameObject("Camera").AddComponent<Camera>();
			Connect4EventV2Manager.EventContext context = StartEvent(game);
			int cash = InventoryHelper.Currency.GetCount("cash");

			// Twenty points open the first phase's reward, which offers 5 cash.
			InventoryHelper.Currency.Add("c4_points", 20, "test");
			Assert.Equal("Connect4EventV2RewardState", State());
			Connect4EventV2_RewardViewModel reward = SVUIManager.Instance.GetOpenDialogByType<Connect4EventV2_RewardViewModel>();
			Assert.Equal(5, reward.PeekRewards()["cash"]);
			// The reward is collected once by tap and again by a direct collect() call; cash
			// rising by only 5 shows it is granted once.
			Tap<Connect4EventV2_RewardViewModel>("CollectButton");
			reward.collect();
			Assert.Equal(cash + 5, InventoryHelper.Currency.GetCount("cash"));
			Assert.Equal(1, context.PhaseIndex);
			Assert.Equal("Connect4EventV2ActiveState", State());

			// Another 20 points finish the last phase, so the machine goes to the end sequence and
			// its c4_end quest.
			InventoryHelper.Currency.Add("c4_points", 20, "test");
			Assert.Equal("Connect4EventV2EndSequenceState", State());
			Assert.True(SVQuestManager.isQuestActive("c4_end"));
			TapMessage("Bingo is over. Thank you for playing!");
			Tap<Connect4EventV2_RewardViewModel>("CollectButton");
			Assert.Equal("Connect4EventV2CompleteState", State());
			Assert.True(context.DidWinEvent);
			Assert.Equal(3, InventoryHelper.Currency.GetCount("egg"));

			int coins = InventoryHelper.Currency.GetCount("coins");
			// Moving past the end time returns the machine to not started. It clears the
			// c4_points, raises coins by 40, and queues the items-cleaned-up dialog, and it also
			// resets the tutorial flag and the phase index.
			MoveServerTimeTo(game, context.EndTimestamp + 60);
			EngineLoop.RunFrames(2);
			Assert.Equal("Connect4EventV2NotStartedState", State());
			Assert.Equal(0, InventoryHelper.Currency.GetCount("c4_points"));
			Assert.Equal(coins + 40, InventoryHelper.Currency.GetCount("coins"));
			Assert.True(SVUIManager.Instance.IsDialogTypeOpenOrQueued<ItemsCleanedUpViewModel>());
			Assert.False(Connect4EventV2Manager.Instance.FTUEStarted);
			Assert.Equal(0, context.PhaseIndex);
		}

		[Fact]
		public void BuyingThroughTheBoardPaysItsHardCurrencyPriceOnceAndIsRefusedWithoutEnough()
		{
			Connect4EventV2Manager.EventContext context = StartEvent(Boot());
			Connect4OfferSet board = context.OfferSetManager.ActiveOfferSet;
			string needed = null;
			// Records the source and amount of each request for more premium currency.
			Action<string, string, int, Action> onNeedMore = (source, what, amount, onClose) => needed = what + ":" + amount;
			SVEngineNotifications.NeedMorePremiumCurrency += onNeedMore;
			try
			{
				// Cash of 29 is one short of the price of 30: the buy-through is refused with a
				// request naming 30, and nothing is charged.
				InventoryHelper.Currency.Add("cash", 29 - InventoryHelper.Currency.GetCount("cash"), "test");
				Connect4EventV2PurchaseManager.BuyThroughActiveOfferSet(context);
				Assert.Equal("connect4_offersetbuythrough:30", needed);
				Assert.False(board.DidBuythrough);
				Assert.Equal(29, InventoryHelper.Currency.GetCount("cash"));

				// With 35 cash the buy-through opens a confirm dialog; Button0 confirms it, and 5
				// cash is left.
				InventoryHelper.Currency.Add("cash", 6, "test");
				Connect4EventV2PurchaseManager.BuyThroughActiveOfferSet(context);
				UICamera.Notify(SVUIManager.Instance.GetOpenDialogByType<SVGenericMultifunctionDialog>().transform.Find("Button0").gameObject, "OnClick", null);
				EngineLoop.RunFrames(2);
				Assert.Equal(5, InventoryHelper.Currency.GetCount("cash"));
				Assert.True(board.DidBuythrough);
				// A buy-through solves the board, so the sub-reward state follows.
				Assert.Equal("Connect4EventV2SubRewardState", State());

				Tap<Connect4EventV2SubRewardViewModel>("CollectButton");
				// The sub-reward pays 20 points, counts one triple bingo bought through, and
				// charges no more cash.
				Assert.Equal(20, InventoryHelper.Currency.GetCount("c4_points"));
				Assert.Equal(1, Connect4EventV2Manager.Instance.TripleBingoBuyThrough);
				Assert.Equal(5, InventoryHelper.Currency.GetCount("cash"));
			}
			finally
			{
				// Removes the handler so it does not reach later tests.
				SVEngineNotifications.NeedMorePremiumCurrency -= onNeedMore;
			}
		}
	

		[Fact]
		public void AnOrderThatCompletesARowAColumnAndADiagonalAtOnceWinsTheTripleSubReward()
		{
			Connect4EventV2Manager.EventContext context = StartEvent(Boot());
			Connect4OfferSet board = context.OfferSetManager.ActiveOfferSet;
			// Cells are indexed row by row, 0 to 15. Before the last sale, row 0 holds 1–3, column
			// 0 holds 4, 8 and 12, and the diagonal holds 5, 10 and 15. Selling cell 0 therefore
			// completes all three lines at once. The state check in the loop shows that no earlier
			// sale finished a line.
			foreach (int cell in new[] { 1, 2, 3, 4, 8, 12, 5, 10, 15, 0 })
			{
				Assert.Equal("Connect4EventV2ActiveState", State());
				// Sales pass 0 points, so only the lines' reward points are counted below.
				Connect4EventV2PurchaseManager.SellOffer(context, board.Offers[cell], Vector3.zero, 0, false);
			}
			Assert.Equal(3, board.NumConnect4s);
			Assert.Equal(20, board.GetRewardPoints());
			EngineLoop.RunFrames(2);
			// The triple earns a single reward of quantity 30.
			Assert.Equal(30, Connect4EventV2Manager.Instance.RewardsEarned.Single().Quantity);
		}

		/// <summary>The shipped pump on the farm, whose tap takes out its wrench.</summary>
		const string Pump = "WaterPump(Clone)";

		[Fact]
		public void TheFourScriptedActionsRunInAnActionSequence()
		{
			StartEvent(Boot());
			// The sequence opens the main reward message, opens the sub-reward message for reward
			// 2, forces the pump's tool, and then waits for all dialogs to close. It advances only
			// on Update calls.
			var script = new SVActionSequence("Forced", new[]
			{
				new SVProtoAction { actionType = "OpenMainConnectRewardMOTD" },
				new SVProtoAction { actionType = "OpenSubRewardConnectRewardMOTD", param1 = "2" },
				new SVProtoAction { actionType = "ForceUseToolAction", param1 = Pump },
				new SVProtoAction { actionType = "WaitForAllDialogsClosedAction" }
			});
			script.Update();
			EngineLoop.RunFrames(2);
			script.Update();
			Assert.NotNull(SVUIManager.Instance.GetOpenDialogByType<Connect4EventV2BingoPoints>());
			Assert.Contains(SVUIManager.Instance.GetOpenDialogs(), d => d.DialogId == "Bingo_EndOfRound_Reward");
			Assert.Equal(2, Connect4EventV2Manager.Instance.LastWonReward);
			ToolInteractionWindow tool = ToolInteractController.Instance.ToolUI;
			Assert.Equal("wrench", tool.ToolItem);
			// The sequence stays unfinished while the forced wrench waits to be used.
			Assert.False(script.IsComplete);

			Assert.True(tool.DoInteraction());
			script.Update();
			// Using the tool is not enough, because the reward dialogs are still open.
			Assert.False(script.IsComplete);
			SVUIManager.Instance.CloseAllDialogs();
			EngineLoop.RunFrames(2);
			script.Update();
			Assert.True(script.IsComplete);
		}

		[Fact]
		public void AForcedToolClosedBeforeItIsUsedStartsItsSequenceAgain()
		{
			Boot();
			EngineLoop.RunFrames(1);
			var script = new SVActionSequence("Forced", new[] { new SVProtoAction { actionType = "ForceUseToolAction", param1 = Pump } });
			script.Update();
			// Ending interaction mode before the tool is used sets the premature-end flag, and the
			// next Update starts the tool again instead of finishing.
			ToolInteractController.Instance.EndInteractionMode();
			Assert.True(ToolFlow.onPrematureToolEnd);
			EngineLoop.RunFrames(1);
			script.Update();
			Assert.False(script.IsComplete);

			// Using the reopened tool clears the flag and completes the sequence.
			Assert.True(ToolInteractController.Instance.ToolUI.DoInteraction());
			script.Update();
			Assert.False(ToolFlow.onPrematureToolEnd);
			Assert.True(script.IsComplete);
		}

		[Fact]
		public void AForcedToolOnAPollutedPlotIsTheGloomVacuumWhichClearsThePlot()
		{
			Boot();
			// Passing a plot id as the target makes the forced tool the gloom vacuum, with no
			// dialog open.
			var script = new SVActionSequence("Forced", new[] { new SVProtoAction { actionType = "ForceUseToolAction", param1 = "expansion_2_0" } });
			script.Update();
			ToolInteractionWindow vacuum = ToolInteractController.Instance.ToolUI;
			Assert.Equal(GloomVacuumController.ToolItem, vacuum.ToolItem);
			Assert.Empty(SVUIManager.Instance.GetOpenDialogs());

			Assert.True(vacuum.DoInteraction());
			script.Update();
			Assert.True(script.IsComplete);
			// Using the vacuum purchases that expansion only; the neighbouring one stays
			// unpurchased.
			Assert.True(LandExpansionManager.Instance.IsPurchased("expansion_2_0"));
			Assert.False(LandExpansionManager.Instance.IsPurchased("expansion_1_0"));
		}
	}
}
