/*
 * Checks that the leaderboard accessor builds its top list from server scores, and that it keeps
 * the player's points through a saved blob and a full engine reset. The first poll merges rival
 * scores with the player's posted score and is capped at three entries. Expected points and a
 * higher score then move the player to the top. The state is serialized to JSON, the engine is
 * reset and rebooted, and a new accessor is restored from that JSON before its ranks and target
 * score are checked.
 */
using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin;
using Legacy.Wellezo.Dravalin.ZMiniJSON;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SimpleLeaderboardAccessorTests : EngineTest
	{
		/// <summary>
		/// The server board key; the test posts rival scores here, and an accessor initialized with
		/// category "tourney" and id "7" reads them.
		/// </summary>
		const string Board = "tourney---7";

		static SimpleLeaderboardAccessor Accessor()
		{
			var accessor = new SimpleLeaderboardAccessor();
			// A cardinality of 3 caps the polled top list at three entries.
			accessor.Initialize(SVGameManager.PlayerIDString, "tourney", "7", cardinality: 3);
			return accessor;
		}

		[Fact]
		public void TheAccessorPollsALeaderboardAndKeepsItsTopListAndThePlayersPointsAcrossARestart()
		{
			SVGameManager game = Boot();
			string me = SVGameManager.PlayerIDString;
			game.Server.Leaderboards.Post(Board, 0, "rival_1", 90);
			game.Server.Leaderboards.Post(Board, 0, "rival_2", 50);
			game.Server.Leaderboards.Post(Board, 0, "rival_3", 10);
			LeaderboardsV2.SetScore(Board, 60, null);
			SimpleLeaderboardAccessor accessor = Accessor();
			Assert.True(EngineLoop.RunUntil(() => accessor.IsSuccessfullyInitialized, 400));
			// Scores of 90, 60, 50 and 10 sort to rival_1, the player, rival_2; rival_3 falls
			// outside the three kept.
			Assert.Equal(new[] { "rival_1", me, "rival_2" }, accessor.Scores.Select(s => s.PlayerId));

			// The player's 60 plus 40 expected points gives 100, the score then posted, which puts
			// the player ahead of rival_1's 90.
			accessor.AddExpectedPoints(40);
			LeaderboardsV2.SetScore(Board, 100, null);
			Assert.Equal(new[] { me, "rival_1" }, accessor.GetTop(2).Select(s => s.PlayerId));
			string saved = Json.Serialize(accessor.GetBlobDataToSave());
			accessor.Dispose();
			EngineLoop.Reset();

			Boot();
			Assert.Equal(me, SVGameManager.PlayerIDString);
			accessor = Accessor();
			accessor.RestoreFromBlobData((Dictionary<string, object>)Json.Deserialize(saved));
			Assert.True(EngineLoop.RunUntil(() => accessor.IsInitialized, 400));
			// After the restore the player leads with 100 ahead of 90 and 50, and ranks are
			// zero-based.
			Assert.Equal(new[] { me, "rival_1", "rival_2" }, accessor.Scores.Select(s => s.PlayerId));
			Assert.Equal(new[] { 0, 1, 2 }, accessor.Scores.Select(s => s.Rank));
			Assert.Equal(100, accessor.TargetPlayerScore);
			accessor.Dispose();
		}
	}
}
