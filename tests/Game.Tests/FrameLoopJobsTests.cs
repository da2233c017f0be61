/*
 * Drives the engine's frame loop in tests to check per-frame helpers: a delayed callback, static
 * update and late-update handlers, a cancellable coroutine wait, a UI element kept above a scene
 * object, and ambient and reaction animations. Time moves only through EngineLoop.RunFrames, so
 * each assertion reads the state after a set number of simulated frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class FrameLoopJobsTests : EngineTest
	{
		[Fact]
		public void CallLaterRunsTheCallbackOnceItsDelayHasPassed()
		{
			int calls = 0;
			WellezoTimer.CallLater(1f, () => calls++);

			// The first 15 frames stay short of the one-second delay; by 45 frames in all it has
			// passed, and the callback has run exactly once.
			EngineLoop.RunFrames(15);
			Assert.Equal(0, calls);

			EngineLoop.RunFrames(30);
			Assert.Equal(1, calls);
		}

		[Fact]
		public void CallLaterIsCancelledWhenItsTimerObjectIsDestroyed()
		{
			int calls = 0;
			WellezoTimer.CallLater(0.5f, () => calls++);
			// CallLater keeps its pending call on a scene object named WellezoTimer; destroying it
			// before the half second is up drops the call.
			Object.DestroyImmediate(GameObject.Find("WellezoTimer"));

			EngineLoop.RunFrames(30);

			Assert.Equal(0, calls);
		}

		[Fact]
		public void GameUpdateBehaviourRunsRegisteredHandlersOnlyWhileItIsInTheScene()
		{
			var order = new List<string>();
			System.Action update = () => order.Add("update");
			System.Action late = () => order.Add("late");
			// Registration is static, so handlers added before any GameUpdateBehaviour exists stay
			// idle until one is in the scene.
			GameUpdateBehaviour.RegisterForUpdate(update);
			GameUpdateBehaviour.RegisterForLateUpdate(late);
			try
			{
				EngineLoop.RunFrames(1);
				Assert.Empty(order);

				var host = new GameObject("Updater").AddComponent<GameUpdateBehaviour>();
				EngineLoop.RunFrames(2);
				// Each frame runs the update handlers before the late-update ones.
				Assert.Equal(new[] { "update", "late", "update", "late" }, order);

				GameUpdateBehaviour.UnRegisterForUpdate(update);
				// With update removed and the host inactive, the still-registered late handler
				// does not run either, so the count stays at four.
				host.gameObject.SetActive(false);
				EngineLoop.RunFrames(1);
				Assert.Equal(4, order.Count);
			}
			finally
			{
				// The handler lists are static and outlive the test, so both are removed even when
				// an assertion fails.
				GameUpdateBehaviour.UnRegisterForUpdate(update);
				GameUpdateBehaviour.UnRegisterForLateUpdate(late);
			}
		}

		class Waiter : MonoBehaviour
		{
			public bool Done;

			public System.Collections.IEnumerator WaitThenMark(float seconds, string key)
			{
				yield return CancellableWaitForSeconds.Wait(seconds, key);
				Done = true;
			}
		}

		[Fact]
		public void CancellableWaitEndsEarlyWhenItsKeyIsCancelled()
		{
			var waiter = new GameObject("Waiter").AddComponent<Waiter>();
			waiter.StartCoroutine(waiter.WaitThenMark(10f, "test-key"));

			EngineLoop.RunFrames(5);
			Assert.False(waiter.Done);

			// Cancelling the key ends the ten-second wait within two frames, and the finished wait
			// leaves no entry for the key in cancelledKeys.
			CancellableWaitForSeconds.Cancel("test-key");
			EngineLoop.RunFrames(2);

			Assert.True(waiter.Done);
			Assert.False(CancellableWaitForSeconds.cancelledKeys.ContainsKey("test-key"));
		}

		[Fact]
		public void AnAttachedUIFollowsItsObjectOnScreenAndGoesWithIt()
		{
			Boot();
			Camera camera = Camera.main;
			var cow = new GameObject("Cow");
			cow.transform.position = new Vector3(3f, 2f, 0f);
			var attach = cow.AddComponent<SVAttachUI>();
			attach.UIPrefab = new GameObject("Bubble");
			attach.UIOffsetY = 1f;

			EngineLoop.RunFrames(2);
			Transform bubble = camera.transform.Find("Bubble(Clone)");
			// The bubble is created under the main camera at the object's position raised by
			// UIOffsetY: (3, 2, 0) plus 1 on y gives (3, 3, 0).
			Assert.True(bubble.position == new Vector3(3f, 3f, 0f));
			cow.transform.position = new Vector3(-1f, 0f, 0f);
			EngineLoop.RunFrames(1);
			Assert.True(bubble.position == new Vector3(-1f, 1f, 0f));

			Object.Destroy(cow);
			EngineLoop.RunFrames(2);
			// Unity's overloaded == reports a destroyed object as null.
			Assert.True(bubble == null);
		}

		[Fact]
		public void AnAnimalPlaysItsAmbientClipWhenShownAndItsReactionOverIt()
		{
			Boot();
			var cow = new GameObject("Cow");
			cow.SetActive(false);
			var legacy = NGUITools.AddChild(cow).AddComponent<Animation>();
			var idle = new AnimationClip { name = "idle_01", length = 2f };
			var reactionClip = new AnimationClip { name = "react_01", length = 1f };
			legacy.AddClip(idle, idle.name);
			legacy.AddClip(reactionClip, reactionClip.name);
			var ambient = cow.AddComponent<AmbientAnimation>();
			ambient.animPlayer = cow.AddComponent<AnimationPlayer>();
			ambient.animClip = idle;
			var reaction = cow.AddComponent<DooberReactionAnimation>();
			reaction.dooberAnimation = reactionClip;

			cow.SetActive(true);
			Assert.True(legacy.IsPlaying("idle_01"));
			// PlayEffect reports success and replaces the idle clip on the child's Animation with
			// the reaction clip.
			Assert.True(reaction.PlayEffect());

			Assert.True(legacy.IsPlaying("react_01"));
			Assert.False(legacy.IsPlaying("idle_01"));
		}
	}
}
