using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class FarmBoardTests : EngineTest
	{
		/// <summary>Where a board object shows on the screen, in pixels.</summary>
		static Vector2 ScreenPointOf(GameObject target)
		{
			Vector3 viewport = Camera.main.WorldToViewportPoint(target.transform.position);
			return new Vector2(viewport.x * Screen.width, viewport.y * Screen.height);
		}

		/// <summary>A finger goes down at the point, then, a frame later, up, as the touch screen reports it.</summary>
		static void Tap(Vector2 at)
		{
			Input.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Began });
			EngineLoop.Frame();
			Input.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Ended });
			EngineLoop.Frame();
			Input.SetTouches();
			EngineLoop.Frame();
		}

		static GameObject Entity<T>() where T : Component
		{
			return Object.FindObjectsOfType<T>().Single().gameObject;
		}

		[Fact]
		public void TappingTheSiloOpensItsDialogAndDoorAndTheLockedEventBoardItsNotice()
		{
			Boot();
			GameObject silo = Entity<TapOpenSilo>();

			Tap(ScreenPointOf(silo));

			Assert.Equal("Silo-New", SVUIManager.Instance.GetOpenDialogs().Single().DialogId);
			Assert.True(silo.GetComponentInChildren<Animation>().IsPlaying("open_01"));
			SVUIManager.Instance.CloseAllDialogs();
			EngineLoop.RunFrames(1);

			Tap(ScreenPointOf(Entity<EventBoard>()));

			GenericLockedPanel notice = SVUIManager.Instance.GetOpenDialogByType<GenericLockedPanel>();
			Assert.Equal("Unlocks at level 7", notice.LevelText);
			Assert.Equal("Events", notice.Title);
		}
	}
}
