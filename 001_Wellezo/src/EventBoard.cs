/*
 * Board object that stores itself in a static Instance on Awake, so the last one awakened wins. It
 * opens the event board on tap, or a locked panel when the feature is inactive.
 */
using UnityEngine;

public class EventBoard : SVTouchBehavior
{
	public static EventBoard Instance;

	public void Awake()
	{
		Instance = this;
	}

	public override bool OnTouch(SVGestureEvent gesture)
	{
		// Only taps outside visit mode count; returning false leaves the gesture unhandled.
		if (SVGameManager.VisitMode || gesture == null || !(gesture is SVTapEvent))
		{
			return false;
		}
		SpawnDialog();
		return true;
	}

	public void SpawnDialog()
	{
		if (EventBoardManager.Instance.IsFeatureActive())
		{
			EventBoardManager.Instance.OpenEventBoardDialog();
		}
		else if (SVLevelManager.Instance.Level < 7)
		{
			// Below level 7 the panel shows the level-lock text. At level 7 or above, the middle
			// text switches to the events-coming message.
			GenericLockedPanel.SpawnGenericLockedDialog(EventBoardManager.Instance.GetUnlockLevel(), "EventsLocked_LevelLock_Title", "EventsLocked_LevelLock_Level", "EventsLocked_LevelLock_Description", GenericLockedPanel.IconType.Events);
		}
		else
		{
			GenericLockedPanel.SpawnGenericLockedDialog(EventBoardManager.Instance.GetUnlockLevel(), "EventsLocked_LevelLock_Title", "MOTD_EventsComing_Title", "EventsLocked_LevelLock_Description", GenericLockedPanel.IconType.Events);
		}
	}
}
