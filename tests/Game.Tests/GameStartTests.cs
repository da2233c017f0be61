/*
 * Boots the game and checks what a start produces: one load notification, values read from the
 * shipped data, the managers on the game object, and a save that carries the player's id and level
 * into the next start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class GameStartTests : EngineTest
	{
		[Fact]
		public void TheStartLoadsTheShippedDataAndStartsTheManagers()
		{
			int loaded = 0;
			System.Action onLoad = () => loaded++;
			SVEngineNotifications.GameDidLoad += onLoad;
			try
			{
				SVGameManager game = Boot();

				Assert.Equal(1, loaded);
				var festival = Assert.IsType<ProtoCraftingEventV2>(SVProtoDatabase.GetDataByID("event_harvest_festival"));
				Assert.Equal("event_harvest_festival", festival.id);
				Assert.Equal(2, festival.levelUnlock);
				Assert.Equal("1767225600", festival.startTimestamp.expression);
				Assert.Equal(0.5f, festival.phases.Single().buyThroughDiscount);
				Assert.Equal(250, (int)SVProtoDatabase.GetSetting("StartingCoins"));
				Assert.Equal("cash", GameProtoDatabase.GetHardCostCurrencyName());
				Assert.Equal(10, SVProtoDatabase.GetDataByType<ProtoLevel>(false).Count);
				Assert.Equal("WaitForSecondsAction", SVProtoDatabase.GetDataByTypeAndId<ProtoQuest>("quest_welcome").onStartActions[0].actionType);
				Assert.NotNull(game.GetComponent<SchedulerManager>());
				Assert.Same(SVLevelManager.Instance, game.GetComponent<SVLevelManager>());
				Assert.Contains(typeof(SchedulerManager), SVStartupManager.Completed);
				Assert.True(NetStatus.IsOnline());
			}
			finally
			{
				// GameDidLoad is a static event, so the handler is removed even when an assertion
				// fails.
				SVEngineNotifications.GameDidLoad -= onLoad;
			}
		}

		[Fact]
		public void ThePlayersSaveIsWrittenAndRestoredOnTheNextStart()
		{
			SVGameManager game = Boot();
			long playerId = SVGameManager.PlayerID;
			// Reporting 35 xp for the player takes a new player to level 3.
			SVEngineNotifications.RaiseResourceChanged("player", SVLevelManager.XpItemId, 35, 35);
			Assert.Equal(3, SVLevelManager.Instance.Level);
			// One frame lets the save be written before the restart reads it.
			EngineLoop.RunFrames(1);
			Assert.True(game.UserBlob.IsValid());

			EngineLoop.Reset();
			Boot();

			Assert.Equal(playerId, SVGameManager.PlayerID);
			Assert.Equal(3, SVLevelManager.Instance.Level);
		}
	}
}
