using System;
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
			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.GetOpenDialogByType<SVGenericMultifunctionDialog>() != null, 60));
			TapDialogButton();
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

		static void TapDialogButton()
		{
			SVGenericMultifunctionDialog dialog = SVUIManager.Instance.GetOpenDialogByType<SVGenericMultifunctionDialog>();
			UICamera.Notify(dialog.transform.Find("Button0").gameObject, "OnClick", null);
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
			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.GetOpenDialogByType<SVGenericMultifunctionDialog>() != null, 60));
			Assert.StartsWith("Your club's cruise ship is in!", SVUIManager.Instance.GetOpenDialogByType<SVGenericMultifunctionDialog>().Label("Body").text);
			TapDialogButton();
			Assert.True(EngineLoop.RunUntil(() => manager.GetState() is CruiseShipActiveState, 60));
			Assert.True(ship.ShouldShowShipObject);
			Assert.Equal("UI-Prefabs-F2M/CruiseShip/CruiseShip_Main", ship.DialogToOpen);
		}
	}
}
