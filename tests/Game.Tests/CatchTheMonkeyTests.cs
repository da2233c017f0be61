using System.Linq;
using Game.CatchTheMonkey;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CatchTheMonkeyTests : EngineTest
	{
		static void OpenIntro()
		{
			var script = new SVActionSequence("CTM", new[] { new SVProtoAction { actionType = "OpenCTMIntroAction" } });
			script.Update();
			Assert.True(script.IsComplete);
		}

		[Fact]
		public void CatchTheMonkeyMovesOnTheDealtMapCatchesAndGrantsThenEndsTheRoundIntoItsCoolDown()
		{
			SVGameManager game = Boot();
			OpenIntro();
			Assert.Equal(1, SVUIManager.Instance.GetOpenDialogByType<CatchTheMonkeyRoundIntroViewModel>().RoundNumber);
			var map = new GameObject("Map").AddComponent<CatchTheMonkeyMapViewModel>();
			Assert.True(map.MapInitialized);
			Assert.Equal(1001, map.CurrentMapID);
			game.Server.CatchTheMonkey.Deal(1, "rival");

			CatchTheMonkeyContext context = CatchTheMonkeyManager.Instance.MyContext;
			int coins = InventoryHelper.Currency.GetCount("coins"), wheat = InventoryHelper.Currency.GetCount("wheat");
			for (int move = 0; move < 3; move++)
			{
				string cell = CatchTheMonkeyManager.eligibleMoves(context.playerPositionCon.xCoord, context.playerPositionCon.yCoord, 4, 10).Keys.OrderByDescending(name =>
				{
					int x, y;
					CatchTheMonkeyManager.Instance.getPositionOfSprite(name, out x, out y);
					return CatchTheMonkeyManager.CTMMap[x, y];
				}).First();
				int cx, cy;
				CatchTheMonkeyManager.Instance.getPositionOfSprite(cell, out cx, out cy);
				CatchTheMonkeyManager.CTMGridState held = CatchTheMonkeyManager.CTMMap[cx, cy];
				coins += held == CatchTheMonkeyManager.CTMGridState.Monkey ? 10 : 0;
				wheat += held == CatchTheMonkeyManager.CTMGridState.LootCrate ? 2 : 0;
				UICamera.Notify(new GameObject(cell).AddComponent<MonkeyButtonAction>().gameObject, "OnClick", null);
				Assert.Equal(cx, context.playerPositionCon.xCoord);
				Assert.Equal(cy, context.playerPositionCon.yCoord);
			}
			Assert.True(context.monkeysCaught > 0);
			Assert.Equal(coins, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(wheat, InventoryHelper.Currency.GetCount("wheat"));
			Assert.False(CatchTheMonkeyManager.Instance.CanMove());
			Assert.Equal(1, CatchTheMonkeyManager.roundsWon);
			Assert.Equal("Bronze", new GameObject("Tiers").AddComponent<CTMRewardInfoViewModel>().activeColor);

			SVUIManager.Instance.CloseAllDialogs();
			OpenIntro();
			Assert.Equal("CTMCoolDown", SVUIManager.Instance.GetOpenDialogs().Single().DialogId);
		}
	}
}
