/*
 * Tests for the dialog system and nearby UI: queued and custom dialogs, scripted actions that show
 * or hide bubbles and arrows, message-of-the-day cards, toasters, alert badges, multi-button
 * messages, HUD tweens and reward doobers. Each test boots a fresh game through EngineTest.
 * Handlers added to static events, and alerts added to the static alert manager, are removed in
 * finally blocks so they cannot affect later tests. Frames are run only where an effect waits for
 * the engine loop, such as destruction or animation.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DialogTests : EngineTest
	{
		[Fact]
		public void ADialogQueuedThroughDialogManagerOpensWhenTheFirstCloses()
		{
			Boot();
			string closed = null;
			System.Action<string> onClose = id => closed = id;
			// The handler records the id of the dialog that closed last.
			SVEngineNotifications.UICloseDialog += onClose;
			try
			{
				GameObject first = SVUIManager.Instance.OpenDialogByName("UI-Prefabs/Vault");
				GameObject second = null;
				// DialogManager takes an opener delegate instead of a dialog; it must not run
				// while Vault is open.
				DialogManager.Instance.Add(() => second = SVUIManager.Instance.OpenDialogByName("UI-Prefabs/Market"));
				Assert.Null(second);
				Assert.Equal(1, DialogManager.Instance.NumQueuedDialogs());

				// Closing Vault runs the queued opener at once, before any frame passes.
				first.GetComponent<SVDialog>().CloseDialog();

				Assert.Equal("Vault", closed);
				Assert.NotNull(second);
				Assert.Equal("Market", SVUIManager.Instance.GetOpenDialogs().Single().DialogId);
				Assert.Equal(0, DialogManager.Instance.NumQueuedDialogs());
				EngineLoop.RunFrames(1);
				// Destruction takes effect after a frame, and Unity's overloaded == reports a
				// destroyed object as null, which Assert.Null would not see.
				Assert.True(first == null);
			}
			finally
			{
				SVEngineNotifications.UICloseDialog -= onClose;
			}
		}

		/// <summary>
		/// Counts OnDialogClosing messages; closing by type is expected to send exactly one.
		/// </summary>
		class ClosingListener : MonoBehaviour
		{
			public int Closings;

			void OnDialogClosing()
			{
				Closings++;
			}
		}

		[Fact]
		public void CustomDialogsAreFoundByTypeAndHearThatTheyClose()
		{
			Boot();
			var listener = SVUIManager.Instance.OpenCustomDialog<ClosingListener>();

			Assert.Same(listener, SVUIManager.Instance.GetOpenDialogByType<ClosingListener>());
			Assert.True(SVUIManager.Instance.IsDialogTypeOpenOrQueued<ClosingListener>());
			// Queued while another dialog is open, the message dialog waits and opens when the
			// listener's dialog closes.
			SVUIManager.Instance.QueueCustomDialog<MotdMainDialog>();
			Assert.Single(SVUIManager.Instance.GetQueuedDialogs());

			SVUIManager.Instance.CloseDialogsByType<ClosingListener>();

			Assert.Equal(1, listener.Closings);
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<ClosingListener>());
			Assert.NotNull(SVUIManager.Instance.GetOpenDialogByType<MotdMainDialog>());
			SVUIManager.Instance.CloseAllDialogs();
			Assert.False(SVUIManager.Instance.AnyOpenDialogs());
		}

		[Fact]
		public void ScriptedActionsShowAndHideTheSpeechBubbleOfAnOpenDialog()
		{
			Boot();
			var bubble = SVUIManager.Instance.OpenCustomDialog<DialogSpeechBubble>();
			// The label is added by hand and hidden first, so the show action is seen to activate
			// it.
			bubble.speechBubbleLabel = NGUITools.AddChild(bubble.gameObject).AddComponent<UILabel>();
			bubble.speechBubbleLabel.gameObject.SetActive(false);
			var script = new SVActionSequence("Bubble", new[]
			{
				new SVProtoAction { actionType = "ShowDialogSpeechBubbleAction", param1 = "Okay", param2 = "Dialogs" },
			});

			script.Update();
			Assert.True(script.IsComplete);
			// The label reads "OK" rather than "Okay", so the shown text is resolved from both
			// parameters, not copied from param1.
			Assert.Equal("OK", bubble.speechBubbleLabel.text);
			Assert.True(bubble.speechBubbleLabel.gameObject.activeSelf);

			new SVActionSequence("Hide", new[] { new SVProtoAction { actionType = "HideDialogSpeechBubbleAction" } }).Update();
			Assert.False(bubble.speechBubbleLabel.gameObject.activeSelf);
		}

		[Fact]
		public void ScriptedActionsHideTheTutorialBubbleWhenTheirExpressionAllowsItAndTheWorldArrow()
		{
			Boot();
			SVUIManager.Instance.OpenCustomDialog<FTUENotifDialog>();
			var arrow = new GameObject("Arrow").AddComponent<BouncyArrow>();

			// An expression that evaluates to false stops the action, so the tutorial dialog stays
			// open.
			new SVActionSequence("Kept", new[] { new SVProtoAction { actionType = "HideSpeechBubbleAction", expression = new ProtoExpression("false") } }).Update();
			Assert.NotNull(SVUIManager.Instance.GetOpenDialogByType<FTUENotifDialog>());

			var script = new SVActionSequence("Hide", new[]
			{
				new SVProtoAction { actionType = "HideSpeechBubbleAction" },
				new SVProtoAction { actionType = "HideWorldArrowAction" },
			});
			script.Update();
			// One frame lets the arrow's destruction take effect before it is compared with null.
			EngineLoop.RunFrames(1);

			Assert.True(script.IsComplete);
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<FTUENotifDialog>());
			Assert.True(arrow == null);
		}

		[Fact]
		public void TheSiloCardsPurchaseClosesTheMessagesAndOpensTheMarketAtTheSilo()
		{
			Boot();
			var motd = SVUIManager.Instance.OpenCustomDialog<MotdMainDialog>();
			// The card is a child of the message dialog and is given that dialog so its purchase
			// can close it.
			var card = NGUITools.AddChild(motd.gameObject).AddComponent<SiloIntroMOTD>();
			card.MotdMainDialog = motd;

			UICamera.Notify(card.gameObject, "OnPurchaseClick", null);
			EngineLoop.RunFrames(1);

			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<MotdMainDialog>());
			Assert.Equal("Silo_01", SVUIManager.Instance.GetOpenDialogByType<Market>().ItemId);
		}

		[Fact]
		public void AToasterShowsItsTextUntilItsTimeIsUpOrItIsDismissed()
		{
			Boot();
			ToasterHelper.ShowInfoToaster("Your crops are ready", 1f);
			// A duration of 0 is expected to keep this toaster up, while the one-second toaster
			// times out.
			ToasterHelper.ShowGenericActionToaster("Harvest now?", "Go", () => { }, 0f);

			SVToaster info = SVToaster.Shown.First();
			Assert.Equal("Your crops are ready", info.GetComponentInChildren<UILabel>().text);
			bool deployed = false;
			info.DeployComplete += () => deployed = true;
			// Two frames finish the first toaster's slide-in, which raises DeployComplete.
			EngineLoop.RunFrames(2);
			Assert.True(deployed);
			Assert.Equal(2, SVToaster.Shown.Count);

			// By now the timed toaster has gone and only the zero-duration one remains.
			EngineLoop.RunFrames(40);
			Assert.Single(SVToaster.Shown);

			// Dismissing empties the shown list at once, without a frame.
			SVToaster.DismissAllToasters();
			Assert.Empty(SVToaster.Shown);
		}

		[Fact]
		public void AnAlertBadgeCountsTheAlertsOfItsCategory()
		{
			Boot();
			var badgeObject = new GameObject("QuestBadge");
			// Components added to an inactive object are not started until activation, so type and
			// label are set before the badge starts.
			badgeObject.SetActive(false);
			var badge = badgeObject.AddComponent<SVAlertBadge>();
			badge.type = SVAlertBadge.AlertType.Category;
			badge.counterLabel = new GameObject("Count").AddComponent<UILabel>();
			badgeObject.SetActive(true);
			badge.Key = "Quest";
			try
			{
				// With no alerts in its category the badge hides its own object.
				Assert.False(badgeObject.activeSelf);

				SVAlertManager.AddAlert("quest_welcome", "Quest");
				SVAlertManager.AddAlert("quest_harvest", "Quest");
				// This alert is in another category, so the count stays at two.
				SVAlertManager.AddAlert("cruise_ready", "CruiseShip");

				Assert.True(badgeObject.activeSelf);
				Assert.Equal("2", badge.counterLabel.text);

				SVAlertManager.RemoveAlertById("quest_welcome");
				Assert.Equal("1", badge.counterLabel.text);
			}
			finally
			{
				// Clearing both categories also leaves the badge with nothing to count, so it
				// hides again.
				SVAlertManager.RemoveAlertsByCategory("Quest");
				SVAlertManager.RemoveAlertsByCategory("CruiseShip");
			}
			Assert.False(badgeObject.activeSelf);
		}

		[Fact]
		public void ASecondCardDialogShowsOnlyItsOwnCardAndClosesWithIt()
		{
			Boot();
			InventoryHelper.Currency.Add("xp", 10, "test");
			MotdMainDialog.OpenCustomMotd(MotdCardType.ElbowGrease);
			// The first card dialog is closed, so the next open is a second showing of the same
			// card.
			SVUIManager.Instance.CloseAllDialogs();
			EngineLoop.RunFrames(1);

			MotdMainDialog second = MotdMainDialog.OpenCustomMotd(MotdCardType.ElbowGrease);
			// Single checks that the second dialog holds only its own card; dismissing that card
			// closes the dialog.
			second.DismissCardNow(second.Cards.Single());
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<MotdMainDialog>());
		}

		[Fact]
		public void AMultifunctionDialogRunsTheCallbackOfThePressedButtonAndOnlyAButtonWithoutOneCloses()
		{
			Boot();
			int pressed = -1;
			SVGenericMultifunctionDialog dialog = SVGenericMultifunctionDialog.Open("Leave club?", "You can join again later.", "Stay", "Leave");
			// Button0 gets no callback and Button1 gets one.
			dialog.SetButtonCallbacks(null, () => pressed = 1);
			// Buttons are numbered in the order the labels are passed.
			Assert.Equal("Leave", dialog.Label("Button1").text);

			UICamera.Notify(dialog.transform.Find("Button1").gameObject, "OnClick", null);
			Assert.Equal(1, pressed);
			// A button with a callback runs it and leaves the dialog open.
			Assert.True(SVUIManager.Instance.AnyOpenDialogs());

			UICamera.Notify(dialog.transform.Find("Button0").gameObject, "OnClick", null);
			// A button without a callback closes the dialog.
			Assert.False(SVUIManager.Instance.AnyOpenDialogs());
		}
	}
}

namespace Game.Tests
{
	public class HUDTweenTests : EngineTest
	{
		[Fact]
		public void AHUDElementTweensToItsDeployedPlaceAndBack()
		{
			Boot();
			var element = new GameObject("QuestButton");
			element.transform.SetParent(SVUIManager.Instance.CurrentHud.transform);
			var deployed = new GameObject("Deployed");
			deployed.transform.position = new Vector3(0f, 120f, 0f);
			var home = new GameObject("Home");
			var tween = element.AddComponent<HUDTween>();
			tween.type = HUDTweenType.disperse;
			tween.deployPosition = deployed.transform;
			tween.defaultPosition = home.transform;
			tween.performScaleTransition = true;
			tween.deployScale = new Vector3(2f, 2f, 1f);
			// One frame lets the new tween start before its type is raised.
			EngineLoop.RunFrames(1);
			bool done = false;

			HUDTween.RaiseTweenWithCallback(HUDTweenType.disperse, () => done = true);
			EngineLoop.RunFrames(6);
			Assert.False(done);
			// After six frames the element is part way: moved up but not yet at the deploy height.
			Assert.True(element.transform.position.y > 1f && element.transform.position.y != 120f);
			EngineLoop.RunFrames(14);

			Assert.True(done);
			Assert.Equal(new Vector3(0f, 120f, 0f), element.transform.position);
			Assert.Equal(new Vector3(2f, 2f, 1f), element.transform.localScale);
			// The element is found by name because it was parented under the current HUD.
			Assert.Same(element, HUD.getHUDElementByName("QuestButton"));

			// Reset tweens back to the home transform at the origin and to unit scale.
			HUDTween.RaiseReset(HUDTweenType.disperse);
			EngineLoop.RunFrames(20);
			Assert.Equal(Vector3.zero, element.transform.position);
			Assert.Equal(Vector3.one, element.transform.localScale);
		}
	}
}

namespace Game.Tests
{
	public class DooberTests : EngineTest
	{
		[Fact]
		public void RewardDoobersFlyToTheHudAndGrantOnlyWhenCollected()
		{
			Boot();
			var collected = new System.Collections.Generic.List<string>();
			// Records each collected doober's item id in arrival order.
			System.Action<string> onCollected = id => collected.Add(id);
			SVDoober.DooberCollected += onCollected;
			try
			{
				UIHelper.DooberReward("egg", 2, new Vector3(10f, 10f, 0f));
				// With these extra arguments the wheat doober still reports collection but adds no
				// wheat.
				UIHelper.DooberReward("wheat", 3, new Vector3(10f, 10f, 0f), 1, false);
				var cell = new GameObject("RewardCell");
				// The cell is inactive while its component is added, so it starts only after
				// activation.
				cell.SetActive(false);
				var cellModel = cell.AddComponent<ItemRewardCellViewModel>();
				cell.SetActive(true);
				cellModel.Initialize(null, new ItemReward("coins", 5));
				cellModel.DropDoober(true);

				// Ten frames in, no doober has landed and no collection has been raised.
				EngineLoop.RunFrames(10);
				Assert.Equal(0, InventoryHelper.Currency.GetCount("egg"));
				Assert.Empty(collected);

				EngineLoop.RunFrames(25);
				Assert.Equal(2, InventoryHelper.Currency.GetCount("egg"));
				Assert.Equal(0, InventoryHelper.Currency.GetCount("wheat"));
				// Coins still read 250; the coin doober lands later and adds its 5.
				Assert.Equal(250, InventoryHelper.Currency.GetCount("coins"));

				EngineLoop.RunFrames(20);
				Assert.Equal(255, InventoryHelper.Currency.GetCount("coins"));
				// Doobers are collected in the order they were dropped.
				Assert.Equal(new[] { "egg", "wheat", "coins" }, collected);
			}
			finally
			{
				SVDoober.DooberCollected -= onCollected;
			}
		}

		[Fact]
		public void ACrossPromotionRewardIsDroppedFlaggedAndClosesItsDialog()
		{
			Boot();
			var dialog = SVUIManager.Instance.OpenCustomDialog<XPromoRewardDialogViewModel>();
			var cell = NGUITools.AddChild(dialog.gameObject).AddComponent<XPromoRewardViewModel>();

			cell.Initialize(dialog, new XPromoRewardDialogViewModel.XPromoReward { Item = "egg", Amount = 4 });
			// Initializing the cell drops the reward; sixty frames let it land and the dialog
			// close.
			EngineLoop.RunFrames(60);

			Assert.Equal(2, InventoryHelper.GetFlag("fvce_xpromo_reward"));
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<XPromoRewardDialogViewModel>());
			Assert.Equal(4, InventoryHelper.Currency.GetCount("egg"));
		}
	}
}
