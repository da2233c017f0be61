/*
 * Keeps Visible in step with whether the widget's GameObject is enabled and announces each change
 * through a static event that carries the widget and its new state.
 */
using UnityEngine;

public class HUDWidgetPriority : MonoBehaviour {
	public static event System.Action<HUDWidgetPriority, bool> VisibilityChanged;

	public int Priority;
	public HUDWidgetPriorityHandler.HUDWidgetGroup Group;

	public bool Visible = false;

	public bool enableOnAwake;

	void Start() {

	}

	void Awake() {
		// Sets the starting active state, and through it the enable callbacks below.
		gameObject.SetActive( enableOnAwake );
	}

	void Update () {

	}

	void OnEnable() {
		Visible = true;

		if( VisibilityChanged != null ) {
			VisibilityChanged( this, Visible );
		}
	}

	void OnDisable() {
		Visible = false;

		if( VisibilityChanged != null ) {
			VisibilityChanged( this, Visible );
		}
	}
}
