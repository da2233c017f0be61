/*
 * Boots the engine twice against the shipped data to check which HUD buttons a player sees, with
 * Button returning null for a widget whose Button child isn't active in the hierarchy. The first
 * boot adds xp until the login-series button appears. The second boot runs with the server clock
 * moved ahead, and the returning-player button's click ends on a message-of-the-day card.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LoginSeriesTests : EngineTest
	{
		/// <summary>The button of the HUD's widget of that name, or null while the widget hides it.</summary>
		static GameObject Button(string widget)
		{
			GameObject button = HUD.getHUDElementByName(widget).transform.Find("Button").gameObject;
			return button.activeInHierarchy ? button : null;
		}

		[Fact]
		public void ANewPlayerSeesNeitherButtonTheReturningPlayerSeesTheRUXButtonAndTheLoginSeriesButtonShowsFromLevel9()
		{
			Boot();
			EngineLoop.RunFrames(1);
			Assert.Null(Button("LoginSeriesQuest"));
			Assert.Null(Button("RUXRepop"));
			// 280 xp is exactly level_8's requirement in the shipped data, so the button stays
			// hidden; the next 80 make 360, level_9's requirement.
			InventoryHelper.Currency.Add("xp", 280, "play");
			EngineLoop.RunFrames(31);
			Assert.Null(Button("LoginSeriesQuest"));
			InventoryHelper.Currency.Add("xp", 80, "play");
			EngineLoop.RunFrames(31);
			Assert.NotNull(Button("LoginSeriesQuest"));
			EngineLoop.Quit();
			EngineLoop.Reset();

			// Eight days of offset, more than the 7 that the shipped RUX_LapsedDays setting holds.
			GameServerStandIn.GameServer.Current.TimeOffsetSeconds = 8 * 86400;
			Boot();
			EngineLoop.RunFrames(1);
			Assert.Null(Button("LoginSeriesQuest"));
			UICamera.Notify(Button("RUXRepop"), "OnClick", null);
			MotdMainDialog motd = SVUIManager.Instance.GetOpenDialogByType<MotdMainDialog>();
			Assert.Equal("motd_rux", motd.Cards.Last().MotdData.id);
		}
	}
}
