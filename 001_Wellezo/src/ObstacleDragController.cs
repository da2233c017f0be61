/*
 * Shows an obstacle-clearing window over a target object and keeps a flag while that window is
 * open. EnterInteractionMode creates the window from UIPrefab if needed, sets it up for the target
 * and makes it follow the target. A UI freeze, any opened dialog, or a tap, finger-down or ending
 * gesture all go through EndInteractionMode. That method destroys the window, clears the flag,
 * raises OnEndInteractionMode and dismisses tooltips.
 */
using System;
using UnityEngine;

public class ObstacleDragController : MonoBehaviour, IGestureListener {
	public static ObstacleDragController _instance = null;

	public GameObject UIPrefab = null;
	public ObstacleClearWindow _toolUI = null;

	private bool interactionModeEnabled = false;

	public ObstacleDragController () {
	}

	public static ObstacleDragController Instance {
		get {
			return _instance;
		}
	}

	public static event Action OnEndInteractionMode;

	public static void RaiseEndInteractionMode () {
		if (OnEndInteractionMode != null) {
			OnEndInteractionMode ();
		}
	}

	private void Awake () {
		// Only the main instance is permitted
		if (_instance != null) {
			return;
		}

		_instance = this;
	}

	private void Start () {
		SVEngineNotifications.UIFrozen += UIFrozenCallback;
		SVEngineNotifications.UIOpenDialog += SVEngineNotifications_UIOpenDialog;
	}

	private void OnDestroy () {
		SVEngineNotifications.UIFrozen -= UIFrozenCallback;
		SVEngineNotifications.UIOpenDialog -= SVEngineNotifications_UIOpenDialog;
	}

	private void UIFrozenCallback (bool freeze) {
		if (freeze) {
			EndInteractionMode ();
		}
	}

	public bool EnterInteractionMode (GameObject targetObject, ProtoObstacles data) {
		System.Collections.Generic.HashSet<GameObject> objectsToClear = new System.Collections.Generic.HashSet<GameObject> ();
		objectsToClear.Add (targetObject);

		gameObject.SetActive (true);
		
		// HideSeedWindow only deactivates the window, so a later call reuses it here without
		// calling SetActive(true) on it. EndInteractionMode destroys it, so the next call builds a
		// new one.
		if (_toolUI == null) {
			_toolUI = SVUIManager.Instance.CreateUIElement<ObstacleClearWindow> (UIPrefab);
		}
		
		_toolUI.Setup (targetObject, objectsToClear, data);
		SVUIFollowTarget follow = _toolUI.GetComponent<SVUIFollowTarget> ();
		
		if (follow != null) {
			follow.Target = targetObject.transform;
		}
		
		interactionModeEnabled = true;
		
		return true;
	}
	
	public void HideSeedWindow () {
		if (_toolUI != null) {
			_toolUI.gameObject.SetActive (false);
		}
	}

	public void EndInteractionMode () {

		// End the tool UI
		if (_toolUI != null) {
			Destroy (_toolUI.gameObject);
			_toolUI = null;
		}
		
		interactionModeEnabled = false;
		RaiseEndInteractionMode ();

		SVTooltip.DismissAllTooltips ();	
	}

	private void SVEngineNotifications_UIOpenDialog (string dialogId) {
		EndInteractionMode ();
	}

	public bool HandleGesture (SVGestureEvent gesture) {
		if (!interactionModeEnabled) {
			return false;
		}

		if (gesture.Phase == GesturePhase.End || gesture is SVTapEvent || gesture is SVFingerDownEvent) {
			EndInteractionMode();
		}

		// A gesture that just closed the window returns false here and is not claimed. A gesture
		// arriving while the window stays open returns true.
		return interactionModeEnabled;
	}
}
