/*
 * Manages the recipe (seed) window for a clicked mill. EnterInteractionMode always succeeds: it
 * activates this object, builds the window once, sets it up with the mill's group entities and
 * data, and makes it follow the target. The mode ends on a UI freeze, on any dialog opening, or on
 * a gesture that ends, taps or puts a finger down while the mode is enabled. Ending destroys the
 * window, clears the flag, raises the static OnEndInteractionMode event and dismisses tooltips.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MillRecipeDragController : MonoBehaviour, IGestureListener
{
	public static MillRecipeDragController _instance;
	
	public GameObject UIPrefab;
	public MillRecipeWindow _toolUI;

	public static event Action OnEndInteractionMode;
	
	public static void RaiseEndInteractionMode()
	{
		// Checking for null skips the invocation when no listener is attached to the static event.
		if (OnEndInteractionMode != null)
		{
			OnEndInteractionMode();
		}
	}
	
	private bool interactionModeEnabled;
	public static MillRecipeDragController Instance {get{return _instance;}}
	
	#region UnityMethods
	
	void Awake()
	{
		if(_instance != null)
		{
			return;
		}
		_instance = this;
	}

	void Start()
	{
		SVEngineNotifications.UIFrozen+=UIFrozenCallback;
		SVEngineNotifications.UIOpenDialog += SVEngineNotifications_UIOpenDialog;
	}
	
	void OnDestroy()
	{
		SVEngineNotifications.UIFrozen-=UIFrozenCallback;
		SVEngineNotifications.UIOpenDialog -= SVEngineNotifications_UIOpenDialog;
	}
	#endregion
	
	void UIFrozenCallback(bool freeze)
	{
		if (freeze)
		{
			EndInteractionMode();
		}
	}
	
	public bool EnterInteractionMode(GameObject targetObject, ProtoMill millData)
	{
		// Unlike the harvest drag tool, no minimum group size is checked here.
		HashSet<GameObject> set = SVEntitiesManager.GetWorldEntitiesByGroupName(millData.groupName);
		
		gameObject.SetActive(true);
		
		
		if (_toolUI == null) 
		{            
			_toolUI = SVUIManager.Instance.CreateUIElement<MillRecipeWindow>(UIPrefab);
		}
		
		_toolUI.Setup (targetObject, set, millData);
		SVUIFollowTarget followTarget = _toolUI.GetComponent<SVUIFollowTarget>();
		if (followTarget != null) 
		{
			//set the target as the clicked item
			followTarget.Target = targetObject.transform;
		}
		
		interactionModeEnabled = true;
		return true;
	}


	/// <summary>
	/// Hiding only deactivates the window, so the mode flag stays true and a later gesture still
	/// ends the mode and destroys the window.
	/// </summary>
	public void HideSeedWindow(){
		if (_toolUI != null) {			
			_toolUI.gameObject.SetActive (false);
		}
	}
	
	public void EndInteractionMode()
	{
		
		if (_toolUI != null) 
		{
			Destroy(_toolUI.gameObject);
			_toolUI = null;
        }
		
		interactionModeEnabled = false;
		RaiseEndInteractionMode();
        SVTooltip.DismissAllTooltips();
	}

	private void SVEngineNotifications_UIOpenDialog(string dialogId)
	{
		EndInteractionMode();
	}
	
	#region gestures
	
	public bool HandleGesture(SVGestureEvent gesture)
	{
		// Outside the mode, gestures are ignored and never claimed.
		if (!interactionModeEnabled)
		{
			return false;
		}
		if (gesture.Phase == GesturePhase.End
			|| gesture is SVTapEvent || gesture is SVFingerDownEvent)
		{
			EndInteractionMode();
		}
		// A gesture that ends the mode returns false because the flag was just cleared, while
		// other gestures during the mode return true.
		return interactionModeEnabled;
	}
	#endregion
}
