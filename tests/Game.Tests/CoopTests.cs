using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CoopTests : EngineTest
	{
		/// <summary>Another player (another id on the server) creates a club.</summary>
		static Club ClubOf(string playerId, string name, bool closed = false, int level = 0)
		{
			var club = new Club { Name = name, Description = "Sun and sand", Banner = "flag_02", Language = "en_US", Closed = closed, LevelRequirement = level };
			Assert.Equal("SUCCESS", SVGameManager.Instance.Server.Guilds.Create(playerId, club));
			return club;
		}

		[Fact]
		public void TheRecommendedCoOpsCardGrantsItsLootAndJoinsTheRecommendedClub()
		{
			Boot();
			ClubOf("200", "Closed Club", closed: true);
			ClubOf("201", "High Club", level: 10);
			Club open = ClubOf("202", "Sunny Club");
			var motd = SVUIManager.Instance.OpenCustomDialog<MotdMainDialog>();
			var card = NGUITools.AddChild(motd.gameObject).AddComponent<RecommendedCoOpsGemMOTD>();
			card.MotdMainDialog = motd;
			EngineLoop.RunFrames(1);
			Assert.True(card.IsInitialized);

			card.OnJoinGemClubButton();
			Assert.True(EngineLoop.RunUntil(() => InventoryHelper.Currency.GetCount("cash") == 5, 300));
			Assert.Equal(open.Id, AllianceManager.CurrentAlliance.Id);
			Assert.Equal("MEMBER", open.Roles[SVGameManager.PlayerIDString]);
			Assert.Equal(1, InventoryHelper.GetFlag(AllianceManager.TimesSeenRecommendedCoopGemMOTD));
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<MotdMainDialog>());
			Assert.Equal("chat", SVUIManager.Instance.GetOpenDialogByType<CommunityDialog>().SelectedTab);
		}
	}
}
