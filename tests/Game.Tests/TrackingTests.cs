/*
 * Checks the game's telemetry as the server's services receive it. The load timing and the tracked
 * stats arrive in one batch when the application quits, and stats that were never sent go out
 * after a restart once SendImmediately is called. Log lines reach the log service, with sampled
 * lines gated by the sample rate. Experiment variants and value overrides from the server shape
 * EosManager and the settings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TrackingTests : EngineTest
	{
		[Fact]
		public void TheLoadIsTimedAndTrackedStatsReachTheServiceInBatches()
		{
			SVGameManager game = Boot();
			var services = game.Server.Services;
			Assert.Empty(services.Received("track"));

			StatManager.Instance.TrackCount("game_actions", "market", "buy", "wheat", 3);
			StatManager.Instance.TrackEconomy(-50, "coins", "outflow", "market", "buy");
			StatManager.Instance.TrackMilestone("level_up", "2");
			// Quitting sends the queue. The five entries arrive in this order: the load perf, a
			// gdpr count, then the three tracked calls, all in a single batch.
			Application.Quit();

			var received = services.Received("track");
			Assert.Equal(5, received.Count);
			Assert.StartsWith("perf {\"name\":\"game_load\",\"milliseconds\":", received[0]);
			Assert.StartsWith("count {\"counter\":\"gdpr\",\"kingdom\":\"tos_view\"", received[1]);
			Assert.Equal("count {\"counter\":\"game_actions\",\"kingdom\":\"market\",\"phylum\":\"buy\",\"class\":\"wheat\",\"value\":3}", received[2]);
			Assert.Equal("economy {\"kingdom\":\"market\",\"phylum\":\"buy\",\"amount\":-50,\"currency\":\"coins\",\"flow\":\"outflow\"}", received[3]);
			Assert.Equal("milestone {\"milestone\":\"level_up\",\"value\":\"2\"}", received[4]);
			Assert.Single(services.Batches("track"));
		}

		[Fact]
		public void StatsNotYetSentAreSentAfterARestart()
		{
			SVGameManager game = Boot();
			StatManager.Instance.TrackCount("hud_clicks", "silo", 1);
			// The loop is reset without Quit, so the count is never sent. Nothing goes out at the
			// next boot until SendImmediately is called, after which the queue is empty.
			EngineLoop.Reset();

			game = Boot();
			Assert.Empty(game.Server.Services.Received("track"));
			StatManager.Instance.TrackService.SendImmediately();

			var received = game.Server.Services.Received("track");
			Assert.Contains(received, r => r.StartsWith("count {\"counter\":\"hud_clicks\""));
			Assert.Equal(0, StatManager.Instance.TrackService.Queued);
		}

		[Fact]
		public void LogLinesGoToTheLogServiceAndSampledOnesOnlyFromTheSample()
		{
			SVGameManager game = Boot();
			SVDebugLog.SplunkLogError("market refused a purchase", "Market", "item=egg");
			SVDebugLog.SplunkLogSampled("sampled line");
			StatManager.Instance.LogService.Flush();

			var lines = game.Server.Services.Received("log");
			Assert.Contains(lines, l => l.Contains("\"message\":\"market refused a purchase\"") && l.Contains("\"level\":\"error\""));
			// The sampled line arrives only when the "Default" sample falls within
			// SampleRatePercent. A rate of 100 always includes it and a rate of 0 never does.
			bool inSample = SVDebugLog.InSample("Default", SVDebugLog.SampleRatePercent);
			Assert.Equal(inSample, lines.Any(l => l.Contains("sampled line")));
			Assert.True(SVDebugLog.InSample("Default", 100));
			Assert.False(SVDebugLog.InSample("Default", 0));
		}

		[Fact]
		public void ExperimentVariantsComeFromTheDataOrTheServerAndOverridesChangeTheData()
		{
			var boot = new GameObject("Boot");
			boot.SetActive(false);
			SVGameManager game = boot.AddComponent<SVGameManager>();
			int initialized = 0;
			boot.SetActive(true);
			// The variants and the override are set before any frame runs, so the load that
			// RunUntil drives already sees them.
			game.Server.ExperimentVariants["tt_boost_collection_onoff"] = 0;
			game.Server.ExperimentVariants["tt_xp_boost_pricing"] = 3;
			game.Server.ValueOverrides.Add(new[] { "StartingCoins", "2", "500" });
			EosManager.Instance.ExperimentsInitialized += () => initialized++;

			Assert.True(EngineLoop.RunUntil(() => game.GameLoaded, 100));

			Assert.Equal(1, initialized);
			Assert.Equal(0, EosManager.Instance.GetExperimentVariantAsInt("tt_boost_collection_onoff"));
			// The server's variant of 3 reads back as 2, so the value is not passed through
			// unchanged. An unknown experiment gives 0, and the override row makes StartingCoins
			// 500.
			Assert.Equal(2, EosManager.Instance.GetExperimentVariantAsInt("tt_xp_boost_pricing"));
			Assert.Equal(0, EosManager.Instance.GetExperimentVariantAsInt("no_such_experiment"));
			Assert.Equal(500, (int)SVProtoDatabase.GetSetting("StartingCoins"));
		}
	}
}
