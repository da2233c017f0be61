using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene and one clock, as the engine does, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Starts every test on an empty scene with the clock at zero, a fresh server and a save folder of its own.
	/// </summary>
	public abstract class EngineTest : IDisposable
	{
		protected EngineTest()
		{
			EngineLoop.Reset();
			GameServerStandIn.GameServer.Current = new GameServerStandIn.GameServer();
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		}

		/// <summary>
		/// Boots the game the way the engine would, and runs frames until it has loaded; a new player
		/// then accepts the terms by their button, unless told not to.
		/// </summary>
		protected static SVGameManager Boot(bool acceptTerms = true)
		{
			var game = new GameObject("Boot").AddComponent<SVGameManager>();
			Assert.True(EngineLoop.RunUntil(() => game.GameLoaded, 300), "the game did not finish loading");
			if (acceptTerms && FeatureTOS.TOSDialog.highestAckedVersion == 0 && EngineLoop.RunUntil(() => SVUIManager.Instance.GetOpenDialogByType<TOSFirstTimeDialog>() != null, 2))
			{
				UICamera.Notify(SVUIManager.Instance.GetOpenDialogByType<TOSFirstTimeDialog>().transform.Find("Button0").gameObject, "OnClick", null);
			}
			return game;
		}

		/// <summary>Taps the first button of the open message that says the text.</summary>
		protected static void TapMessage(string text)
		{
			SVGenericMultifunctionDialog message = null;
			Assert.True(EngineLoop.RunUntil(() => (message = SVUIManager.Instance.GetOpenDialogs().Select(d => d.GetComponentInChildren<SVGenericMultifunctionDialog>(true)).FirstOrDefault(d => d != null && d.Label("Body").text == text)) != null, 60), "no message: " + text);
			UICamera.Notify(message.transform.Find("Button0").gameObject, "OnClick", null);
			EngineLoop.RunFrames(2);
		}

		public void Dispose()
		{
			EngineLoop.Reset();
			if (Directory.Exists(Application.persistentDataPath))
			{
				Directory.Delete(Application.persistentDataPath, true);
			}
		}
	}
}
