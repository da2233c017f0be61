using System.Linq;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// The player's way to the timed events' screens: a tap on the event board on the farm, then on
	/// the event's cell on the board's dialog.
	/// </summary>
	static class EventBoardPlay
	{
		/// <summary>A finger goes down on the board object, then, a frame later, up.</summary>
		public static void TapOnBoard(GameObject target)
		{
			Vector3 viewport = Camera.main.WorldToViewportPoint(target.transform.position);
			var at = new Vector2(viewport.x * Screen.width, viewport.y * Screen.height);
			Input.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Began });
			EngineLoop.Frame();
			Input.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Ended });
			EngineLoop.Frame();
			Input.SetTouches();
			EngineLoop.Frame();
		}

		/// <summary>Taps the event board, then the event's cell on its dialog: the event's main screen.</summary>
		public static EventV2_GEM_MainViewModel OpenEventScreen(string eventId)
		{
			TapOnBoard(Object.FindObjectsOfType<EventBoard>().Single().gameObject);
			EngineLoop.RunFrames(1);
			EventBoardViewModel board = SVUIManager.Instance.GetOpenDialogByType<EventBoardViewModel>();
			UICamera.Notify(board.GetComponentsInChildren<EventV2_ContextViewModel>().Single(cell => cell.getEventId == eventId).gameObject, "OnClick", null);
			return SVUIManager.Instance.GetOpenDialogByType<EventV2_GEM_MainViewModel>();
		}
	}
}
