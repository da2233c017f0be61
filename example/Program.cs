/*
 * Adds SVGameManager to a boot GameObject and drives 300 frames of EngineLoop, tapping the first
 * button of the newest open dialog after each frame. It then prints what the game loaded, the
 * board, store, holdings, expressions and a welcome text in two locales. It quits last and reports
 * the save path, the service calls and the frames run.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: makes the boot GameObject with the game's start component, runs the
/// engine stand-in's frame loop for a fixed number of frames, quits, and prints what the game
/// loaded and where it saved.
/// </summary>
public static class Program
{
	const int Frames = 300;

	public static int Main(string[] args)
	{
		// Checked before the game starts, so the Player line can tell a restored player from a new
		// one even if the run creates the file.
		string save = Path.Combine(Application.persistentDataPath, SVGameManager.UserBlobFileName);
		bool hadSave = File.Exists(save);

		var boot = new GameObject("Boot");
		SVGameManager game = boot.AddComponent<SVGameManager>();
		SVEngineNotifications.QuestEvent += (questId, eventType) => Console.WriteLine("[Quest] {0} {1}", questId, eventType);
		// Each frame runs the engine loop before the tap, so a dialog opened in that frame can be
		// answered in the same frame.
		for (int frame = 0; frame < Frames; frame++)
		{
			EngineLoop.Frame();
			TapOpenDialog();
		}

		Console.WriteLine("Game data: {0} entries", SVProtoDatabase.AllData.Count());
		foreach (var type in SVProtoDatabase.AllData.GroupBy(d => d.GetType().Name).OrderBy(g => g.Key))
		{
			Console.WriteLine("  {0,-22} {1}", type.Key, type.Count());
		}
		Console.WriteLine("Loaded: {0}", game.GameLoaded);
		Console.WriteLine("Player: {0} ({1})", SVGameManager.PlayerIDString, hadSave ? "restored from the save" : "new player");
		Console.WriteLine("Managers: {0}", string.Join(", ", boot.GetComponents<MonoBehaviour>().Select(m => m.GetType().Name)));
		Console.WriteLine("Initializers run: {0}", string.Join(", ", SVStartupManager.Completed.Select(t => t.Name)));
		Console.WriteLine("Board: {0}", string.Join(", ", SVEntitiesManager.Instance.GetComponentsInChildren<SVDataScript>().Select(e => e.Data.id)));
		Console.WriteLine("Level: {0}", SVLevelManager.Instance.Level);
		Console.WriteLine("Store: {0}", string.Join(", ", Wellezo.Payments.IAP.InAppPurchasePackage.Instance.InAppPurchaser.PurchasableItems.Select(i => i.ProductCode + " " + i.DisplayPrice)));
		Console.WriteLine("Starter pack: {0}", IAPDynamicStarterPack.Instance.GetCurrentStarterPack().id);
		Console.WriteLine("Holdings: {0}", string.Join(", ", InventoryHelper.Currency.Items.OrderBy(i => i.Key).Select(i => i.Key + " " + i.Value)));
		Console.WriteLine("Expression HarvestBannerVisible: {0}", SVProtoDatabase.GetSetting("HarvestBannerVisible").expressionValue.EvaluateOrDefault(false));
		ProtoInventoryItem wheat = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>("wheat");
		Console.WriteLine("Expression wheat visible: {0}", wheat.visibleExpression.EvaluateOrDefault(false, new ProtoExpressionAutoEvalContext(wheat)));

		Console.WriteLine("Text ({0}): {1}", ZLocManager.Instance.Locale, Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.T2("Dialogs", "Welcome_Player", "playerId", SVGameManager.PlayerIDString));
		// Toggles between fr_FR and en_US, so the same key is printed in two different locales
		// whichever one was active.
		ZLocManager.Instance.SwitchLocale(ZLocManager.Instance.Locale == "fr_FR" ? "en_US" : "fr_FR");
		Console.WriteLine("Text ({0}): {1}", ZLocManager.Instance.Locale, Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.T2("Dialogs", "Welcome_Player", "playerId", SVGameManager.PlayerIDString));

		// Quit comes before the save path and the service counts are printed, so these lines show
		// the state after quitting.
		Application.Quit();
		Console.WriteLine("Saved to {0}", game.UserBlob.FilePath);
		// Track calls are grouped by their first space-separated word, so calls "level 2" and
		// "level 3" would show as "2 level".
		Console.WriteLine("Sent to the services: {0} tracked stats ({1}), {2} log lines",
			game.Server.Services.Received("track").Count,
			string.Join(", ", game.Server.Services.Received("track").GroupBy(c => c.Split(' ')[0]).Select(g => g.Count() + " " + g.Key)),
			game.Server.Services.Received("log").Count);
		Console.WriteLine("Ran {0} frames, {1:F1} seconds of game time.", Time.frameCount, Time.time);
		return 0;
	}

	/// <summary>The player's part: taps the first button of a dialog that has come up.</summary>
	static void TapOpenDialog()
	{
		// LastOrDefault takes the last dialog in the open list, and gives null when no dialog is
		// open.
		SVDialog dialog = SVUIManager.Instance.GetOpenDialogs().LastOrDefault();
		// Find looks for a direct child named Button0; a dialog without one is left untouched.
		Transform button = dialog == null ? null : dialog.transform.Find("Button0");
		if (button != null)
		{
			Console.WriteLine("[Player] taps \"{0}\" on {1}", button.GetComponent<UILabel>().text, dialog.DialogId);
			// Delivers the OnClick message through UICamera.Notify, as a player's click would.
			UICamera.Notify(button.gameObject, "OnClick", null);
		}
	}
}
