using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LoginSeriesTests : EngineTest
	{
		[Fact]
		public void TheLoginSeriesButtonShowsFromLevel9AndTheReturningPlayersButtonReopensItsNewsCard()
		{
			Boot();
			var hud = new GameObject("LoginSeriesHud").AddComponent<LoginSeriesReward_Quest_HUD_Button_ViewModel>();
			EngineLoop.RunFrames(1);
			Assert.False(hud.ShouldShowQuestIcon);
			SVLevelManager.Instance.RestoreFromBlobData(new Dictionary<string, object> { { "level", 8 } });
			Assert.False(hud.ShouldShowQuestIcon);
			SVLevelManager.Instance.RestoreFromBlobData(new Dictionary<string, object> { { "level", 9 } });
			Assert.True(hud.ShouldShowQuestIcon);
			EngineLoop.Quit();
			EngineLoop.Reset();

			var game = new GameObject("Boot").AddComponent<SVGameManager>();
			game.Server.TimeOffsetSeconds = 8 * 86400;
			Assert.True(EngineLoop.RunUntil(() => game.GameLoaded, 300));
			var button = new GameObject("RUXButton").AddComponent<RUXMOTDRepopButton>();
			button.motdId = "motd_rux";
			Assert.True(button.shouldShowIcon);
			Assert.InRange(button.timeUntilDailyDripEnds, 3 * 86400 - 5, 3 * 86400);
			hud = new GameObject("LoginSeriesHud").AddComponent<LoginSeriesReward_Quest_HUD_Button_ViewModel>();
			Assert.False(hud.ShouldShowQuestIcon);
			button.OnClick();
			MotdMainDialog motd = SVUIManager.Instance.GetOpenDialogByType<MotdMainDialog>();
			IMotdData card = motd.Cards.Last();
			Assert.Equal("motd_rux", card.MotdData.id);
			motd.DismissCardNow(card);
		}
	}
}
