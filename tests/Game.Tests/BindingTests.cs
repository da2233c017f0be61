using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BindingTests : EngineTest
	{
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
			target.SetActive(false);
			target.AddComponent<UITargetViewModelBinder>().TargetViewModel = other;
			var functions = target.AddComponent<UIFunctionBinder>();
			functions.bindFunctions = new[] { "Refresh" };
			target.SetActive(true);

			EngineLoop.RunFrames(1);
			Assert.True(functions.IsBindComplete());
			Assert.Equal(1, other.Refreshes);

			other.NotifyAllPropertiesChanged();
			Assert.Equal(4, other.Refreshes);
		}
	}
}
