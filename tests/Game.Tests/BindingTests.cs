/*
 * Tests UI binders on small hand-built screens: a state switch, a function binder aimed at another
 * view model, a touch-tracking binder and a collect-dialog binder. Each test adds a view model and
 * binders to plain GameObjects, steps a frame so they bind, then changes the view model and raises
 * property notifications to see the bound objects react. Where a binder needs fields set before it
 * binds, its object stays inactive until they are.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BindingTests : EngineTest
	{
		/// <summary>
		/// A view model whose Refresh counts its calls, so a test can see how often a function
		/// binder invokes it.
		/// </summary>
		class CountingViewModel : TestViewModel
		{
			public int Refreshes;

			public void Refresh()
			{
				Refreshes++;
			}
		}

		static GameObject Child(GameObject parent, string name)
		{
			var child = new GameObject(name);
			child.transform.SetParent(parent.transform);
			return child;
		}

		[Fact]
		public void AStateSwitchShowsTheObjectsOfTheViewModelsState()
		{
			var screen = new GameObject("Screen");
			var viewModel = screen.AddComponent<TestViewModel>();
			viewModel.testString = "open";
			GameObject openPanel = Child(screen, "OpenPanel");
			GameObject closedPanel = Child(screen, "ClosedPanel");
			var binder = Child(screen, "Switch").AddComponent<UIStateSwitchBinderV2>();
			// The binder reads the state from getTestString and shows only the objects paired with
			// the value it reads.
			binder.stateProperty = "getTestString";
			binder.array = new[]
			{
				new StateObjectArrayPair { state = "open", gameObjects = new[] { openPanel } },
				new StateObjectArrayPair { state = "closed", gameObjects = new[] { closedPanel } }
			};

			EngineLoop.RunFrames(1);
			Assert.True(openPanel.activeSelf);
			Assert.False(closedPanel.activeSelf);

			viewModel.testString = "closed";
			// A notification for another property leaves the panels as they were; only the
			// notification for getTestString makes the binder switch.
			viewModel.NotifyPropertyChanged("getTestInt");
			Assert.True(openPanel.activeSelf);

			viewModel.NotifyPropertyChanged("getTestString");
			Assert.False(openPanel.activeSelf);
			Assert.True(closedPanel.activeSelf);
		}

		[Fact]
		public void AFunctionBinderCallsTheTargetViewModelsMethodsOnEachBind()
		{
			var screen = new GameObject("Screen");
			screen.AddComponent<TestViewModel>();
			var other = new GameObject("Other").AddComponent<CountingViewModel>();
			GameObject target = Child(screen, "Target");
			// The object is kept inactive so the binders are configured before they enable, since
			// Unity runs Awake and OnEnable as soon as a component is added to an active object.
			target.SetActive(false);
			// Points the binders at the counting view model on another object rather than at the
			// screen's own view model.
			target.AddComponent<UITargetViewModelBinder>().TargetViewModel = other;
			var functions = target.AddComponent<UIFunctionBinder>();
			functions.bindFunctions = new[] { "Refresh" };
			target.SetActive(true);

			EngineLoop.RunFrames(1);
			Assert.True(functions.IsBindComplete());
			Assert.Equal(1, other.Refreshes);

			other.NotifyAllPropertiesChanged();
			// One notification of all properties calls Refresh three more times, taking the count
			// from 1 to 4.
			Assert.Equal(4, other.Refreshes);
		}

		class ToggleViewModel : TestViewModel
		{
			public bool MusicOn { get; set; }
		}

		[Fact]
		public void ATouchTrackingBinderCountsATapWhileItsToggleIsOn()
		{
			SVGameManager game = Boot();
			var screen = new GameObject("Settings");
			var viewModel = screen.AddComponent<ToggleViewModel>();
			GameObject toggle = Child(screen, "MusicToggle");
			toggle.SetActive(false);
			var tracking = toggle.AddComponent<UIToggleTouchTrackingBinder>();
			// The toggle token names the view model property that gates tracking. The phylum is
			// read from getTestString because isProperty is set, while the other tokens are
			// literal.
			tracking.ToggleToken = new StatTokenProperty { propertyValue = "MusicOn" };
			tracking.counterToken = new StatTokenProperty { propertyValue = "settings" };
			tracking.kingdomToken = new StatTokenProperty { propertyValue = "music" };
			tracking.phylumToken = new StatTokenProperty { propertyValue = "getTestString", isProperty = true };
			tracking.value = new StatTokenProperty { propertyValue = "2" };
			toggle.SetActive(true);
			viewModel.testString = "menu";
			EngineLoop.RunFrames(1);

			// This tap comes while MusicOn is false and isn't tracked. The second tap, after
			// MusicOn is turned on and notified, is tracked.
			UICamera.Notify(toggle, "OnClick", null);
			viewModel.MusicOn = true;
			viewModel.NotifyAllPropertiesChanged();
			UICamera.Notify(toggle, "OnClick", null);
			StatManager.Instance.TrackService.SendImmediately();

			// Only count events for the settings counter are kept, and exactly one must match,
			// with phylum menu and value 2.
			var tracked = game.Server.Services.Received("track").Where(t => t.StartsWith("count {\"counter\":\"settings\"")).ToList();
			Assert.Equal(new[] { "count {\"counter\":\"settings\",\"kingdom\":\"music\",\"phylum\":\"menu\",\"value\":2}" }, tracked);
		}

		class RewardViewModel : TestViewModel
		{
			public System.Collections.Generic.Dictionary<string, int> Loot { get; set; }
		}

		[Fact]
		public void ACollectDialogBoundToRewardsGrantsThemWhenCollected()
		{
			Boot();
			var dialog = SVUIManager.Instance.OpenCustomDialog<RewardViewModel>();
			// The dialog is deactivated while the binder is added and Loot is set, so the binder
			// binds to the filled dictionary.
			dialog.gameObject.SetActive(false);
			var binder = dialog.gameObject.AddComponent<GenericCollectDialogBinder>();
			binder.bindProperty = "Loot";
			dialog.Loot = new System.Collections.Generic.Dictionary<string, int> { { "egg", 2 }, { "wheat", 3 } };
			dialog.gameObject.SetActive(true);
			EngineLoop.RunFrames(1);

			var collect = dialog.GetComponent<GenericCollectDialog>();
			// There is one label per reward, in the dictionary's order, with the amount before the
			// id.
			Assert.Equal(new[] { "2 egg", "3 wheat" }, dialog.transform.Find("Rewards").Cast<Transform>().Select(t => t.GetComponent<UILabel>().text));
			UICamera.Notify(dialog.transform.Find("Collect").gameObject, "OnClick", null);

			Assert.Equal(2, InventoryHelper.Currency.GetCount("egg"));
			Assert.Equal(3, InventoryHelper.Currency.GetCount("wheat"));
			// Collecting grants both rewards and leaves no dialog open.
			Assert.False(SVUIManager.Instance.AnyOpenDialogs());
		}
	}
}
