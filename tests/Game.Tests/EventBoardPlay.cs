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
		/// <summary>Taps the event board, then the event's cell on its dialog: the event's main screen.</summary>
		public static EventV2_GEM_MainViewModel OpenEventScreen(string eventId)
		{
			FarmBoardTests.Tap(FarmBoardTests.ScreenPointOf(Object.FindObjectsOfType<EventBoard>().Single().gameObject));
			EngineLoop.RunFrames(1);
			EventBoardViewModel board = SVUIManager.Instance.GetOpenDialogByType<EventBoardViewModel>();
			UICamera.Notify(board.GetComponentsInChildren<EventV2_ContextViewModel>().Single(cell => cell.getEventId == eventId).gameObject, "OnClick", null);
			return SVUIManager.Instance.GetOpenDialogByType<EventV2_GEM_MainViewModel>();
		}
	}
}
