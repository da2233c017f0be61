/*
 * Runs the drag-harvest tool for one clicked world object. EnterInteractionMode opens the tool
 * only when the object's group has at least MIN_GROUP world entities. It then activates this
 * object, records the clicked object as the selection, and sets up a single reused window that
 * follows that object. The mode ends when the UI freezes or when any gesture ends, lifts a finger
 * or taps. Ending clears the selection, destroys the window and reports failure through
 * EndInteractionCallback. Completion events from the mill, tool-interact and obstacle stages
 * report success through the same callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class HarvestDragController : MonoBehaviour, IGestureListener
{
	GameObject _firstHit;

	public const string HARVEST_DRAG_TOOL = "harvest_drag_tool";
	/// <summary>
	/// With a single entity in the group, EnterInteractionMode returns false, and nothing is
	/// activated or shown.
	/// </summary>
	private const int MIN_GROUP = 2;
	
	public static HarvestDragController _instance;
	
	public GameObject UIPrefab;
	HarvestDragWindow _toolUI;
	
	public delegate void EndInteractionCallbackHandler(bool success);
	public EndInteractionCallbackHandler EndInteractionCallback;
	
	public static HarvestDragController Instance {get{return _instance;}}

	public bool IsSelected(GameObject go)
	{
		return go == _firstHit;
	}

	public HarvestDragWindow ToolUI{get{return _toolUI;}}
	
	#region UnityMethods
	
	void Awake()
	{
		// Only the first instance to wake becomes _instance, and later instances leave it
		// unchanged.
		if(_instance != null)
		{
			return;
		}
		_instance = this;
	}
	
	void Start()
	{
		// Each handler added here is removed in OnDestroy, so the static events stop calling a
		// destroyed controller.
		SVEngineNotifications.UIFrozen+=UIFrozenCallback;
		
		MillStage.ObjectToolCompleteTap += OnToolComplete;
		ObjectToolInteractStage.ObjectToolCompleteTap += OnToolComplete;
		ObstacleStage.ObstacleStageCompleteTap += OnToolComplete;
	}
	
	void OnDestroy()
	{
		SVEngineNotifications.UIFrozen-=UIFrozenCallback;
		
		MillStage.ObjectToolCompleteTap -= OnToolComplete;
		ObjectToolInteractStage.ObjectToolCompleteTap -= OnToolComplete;
		ObstacleStage.ObstacleStageCompleteTap -= OnToolComplete;
	}
	#endregion
	
	void UIFrozenCallback(bool freeze)
	{
		if (freeze)
		{
			EndInteractionMode();
		}
	}
	
	public bool EnterInteractionMode(GameObject targetObject, string groupName)
	{
		HashSet<GameObject> set = SVEntitiesManager.GetWorldEntitiesByGroupName(groupName);

		if (set.Count >= HarvestDragController.MIN_GROUP) {
			gameObject.SetActive(true);
			_firstHit = targetObject;


			// The window is created once and reused across entries, but Setup runs on every entry
			// with the current target and group.
			if (_toolUI == null) {
                _toolUI = SVUIManager.Instance.CreateUIElement<HarvestDragWindow>(UIPrefab);
			}
			
			_toolUI.Setup (targetObject, set);
			SVUIFollowTarget followTarget = _toolUI.GetComponent<SVUIFollowTarget>();
			if (followTarget != null) {
				//set the target as the clicked item
				followTarget.Target = targetObject.transform;
			}

			return true;
		}

        return false;
	}
	
	public void EndInteractionMode()
	{
        if (_firstHit != null)
        {
            _firstHit = null;
        }

		if (_toolUI != null)
		{
			// Nulling after Destroy makes the next EnterInteractionMode build a fresh window.
			Destroy(_toolUI.gameObject);
			_toolUI = null;
		}
		
		if (EndInteractionCallback != null)
		{
			// Ending always reports false, while OnToolComplete reports true, so a subscriber can
			// receive both on one interaction.
			EndInteractionCallback(false);
		}

        if (HarvestDragWindow.lastInteracted != null)
        {
            // The last interacted window's mill is auto-started when the mode ends, and the
            // reference is cleared so this runs only once.
            HarvestDragWindow.lastInteracted.AutoStartMill();
            HarvestDragWindow.lastInteracted = null;
        }

        SVTooltip.DismissAllTooltips();
	}
	
	void OnToolComplete(ProtoMill interactData, int recipeIndex)
	{
		if (EndInteractionCallback != null)
		{
			EndInteractionCallback(true);
		}
	}
	
	#region gestures
	public GameObject toolUIElement
	{
		get
		{
			if (_toolUI != null)
			{
				return _toolUI.gameObject;
			}
			return null;
		}
	}

	public bool HandleGesture(SVGestureEvent gesture)
	{
		if (gesture.Phase == GesturePhase.End
			|| gesture is SVFingerUpEvent || gesture is SVTapEvent)
		{
			EndInteractionMode();
		}
		// Always returns false, so the gesture is never claimed even when it ends the mode.
		return false;
	}
	#endregion
}
