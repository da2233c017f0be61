using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CatchTheMonkeyTests : EngineTest
	{
		static void OpenIntro()
		{
			// A one-step action sequence that opens the intro; a single Update is expected to
			// complete it.
			var script = new SVActionSequence("CTM", new[] { new SVProtoAction { actionType = "OpenCTMIntroAction" } });
			script.Update();
			Assert.True(script.IsComplete);
		}

		static void Tap(Component screen, string button)
		{
			// Sends OnClick to the named child of the screen, as a tap would.
			UICamera.Notify(screen.transform.Find(button).gameObject, "OnClick", null);
		}

		[Fact]
		public void CatchTheMonkeyIsPlayedOnItsBoardToTheLastMoveAndKeepsItsWinsAndCoolDownOverARestart()
		{
			SVGameManager game = Boot();
			OpenIntro();
			var intro = SVUIManager.Instance.GetOpenDialogByType<CatchTheMonkeyRoundIntroViewModel>();
			Assert.Equal(1, intro.RoundNumber);
			// The round is dealt on the server for player 1 against "rival" before the start
			// button is tapped.
			GameServerStandIn.CatchTheMonkey.Round round = game.Server.CatchTheMonkey.Deal(1, "rival");
			Tap(intro, "StartButton");
			var board = SVUIManager.Instance.GetOpenDialogByType<CatchTheMonkeyMainUIViewModel>();
			EngineLoop.RunFrames(15);

			CatchTheMonkeyContext context = CatchTheMonkeyManager.Instance.MyContext;
			Assert.Equal("2AND0", context.player2positionCood);
			for (int move = 0; move < 3; move++)
			{
				if (move == 2)
				{
					// Before the third move the rival moves on the server to the first of cells 1,
					// 3 and 7 that holds no monkey. A cell index i maps to x = i % 5 and y = i /
					// 5, so 7 gives (2, 1).
					int empty = new[] { 1, 3, 7 }.First(i => round.Cells[i] != GameServerStandIn.CatchTheMonkey.Monkey);
					game.Server.CatchTheMonkey.Move(1, "rival", empty % 5, empty / 5);
				}
				// Among the eligible moves, OrderByDescending on a bool puts cells holding a
				// monkey first; if there are none, the first eligible cell is taken.
				string cell = CatchTheMonkeyManager.eligibleMoves(context.playerPositionCon.xCoord, context.playerPositionCon.yCoord, 4, 10).Keys.OrderByDescending(name =>
				{
					int x, y;
					CatchTheMonkeyManager.Instance.getPositionOfSprite(name, out x, out y);
					return CatchTheMonkeyManager.CTMMap[x, y] == CatchTheMonkeyManager.CTMGridState.Monkey;
				}).First();
				Tap(board, cell);
				// Sprite names encode the cell as 5 * y + x, so after the tap the player's
				// position matches the tapped sprite.
				Assert.Equal(cell, "Sprite" + (5 * context.playerPositionCon.yCoord + context.playerPositionCon.xCoord));
			}
			int[] rival = round.Positions["rival"];
			// The context stores positions as "xANDy", so the rival is shown where the server
			// moved it.
			Assert.Equal(rival[0] + "AND" + rival[1], context.player2positionCood);
			Assert.False(CatchTheMonkeyManager.Instance.CanMove());
			Assert.True(context.monkeysCaught > 0);

			// Escape closes the board, and reopening the intro then opens the cool-down dialog
			// instead of a new round.
			Input.PressKey(KeyCode.Escape);
			EngineLoop.RunFrames(1);
			OpenIntro();
			var coolDown = SVUIManager.Instance.GetOpenDialogByType<CatchTheMonkeyCoolDownDialogViewModel>();
			Tap(coolDown, "InfoButton");
			Assert.Equal("Bronze", SVUIManager.Instance.GetOpenDialogByType<CTMRewardInfoViewModel>().activeColor);
			EngineLoop.Quit();
			EngineLoop.Reset();

			Boot();
			OpenIntro();
			coolDown = SVUIManager.Instance.GetOpenDialogByType<CatchTheMonkeyCoolDownDialogViewModel>();
			Assert.NotNull(coolDown);
			// After the reboot the cool-down dialog shows one round won and round 2 next.
			Assert.Equal(1, coolDown.RoundsWon);
			Assert.Equal(2, coolDown.NextRoundNumber);
			Tap(coolDown, "InfoButton");
			Assert.Equal("Bronze", SVUIManager.Instance.GetOpenDialogByType<CTMRewardInfoViewModel>().activeColor);
		}
	}
}
