using UnityEngine;

/// <summary>
/// Turns the finger gestures into touches on the board: each finger down, finger up, tap and drag
/// goes first to the gesture listeners on this object (the drag tools), then, unless one of them took
/// it, a tap goes to the land plot under the finger (LandExpansionManager.OnTapWorld: a plot not yet
/// bought takes it), then the touch to the board object under the finger and its parents; every tap
/// is also told to the generic touch listener (with the object tapped). A touch on the UI (a collider under the UI root) is the
/// UI's and not handed on.
/// The board is seen through the main camera.
/// </summary>
public class SVTouchManager : MonoBehaviour
{
	public static SVTouchManager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
		gameObject.AddComponent<FingerGestures>();
		gameObject.AddComponent<TapRecognizer>().OnGesture += OnTap;
		gameObject.AddComponent<DragRecognizer>().OnGesture += OnDrag;
		gameObject.AddComponent<EntityTouchController>();
		gameObject.AddComponent<GenericTouchListener>();
		gameObject.AddComponent<HarvestDragController>().UIPrefab = SVAssetManager.Load<GameObject>("UI-Prefabs/HarvestDragWindow");
		gameObject.AddComponent<MillRecipeDragController>().UIPrefab = SVAssetManager.Load<GameObject>("UI-Prefabs/MillRecipeWindow");
		gameObject.AddComponent<ObstacleDragController>().UIPrefab = SVAssetManager.Load<GameObject>("UI-Prefabs/ObstacleClearWindow");
		gameObject.AddComponent<ToolInteractController>().UIPrefab = SVAssetManager.Load<GameObject>("UI-Prefabs/ToolInteractionWindow");
		FingerGestures.OnFingerDown += OnFingerDown;
		FingerGestures.OnFingerUp += OnFingerUp;
	}

	private void OnDestroy()
	{
		FingerGestures.OnFingerDown -= OnFingerDown;
		FingerGestures.OnFingerUp -= OnFingerUp;
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>
	/// Where a screen point lies on the ground: the plane through the world's origin that faces the
	/// main camera.
	/// </summary>
	public static Vector3 GroundPositionFromScreen(Vector3 screenPosition)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPosition);
		float along = Vector3.Dot(ray.direction, ray.direction);
		return ray.GetPoint(along < 1E-06f ? 0f : -Vector3.Dot(ray.origin, ray.direction) / along);
	}

	/// <summary>The nearest board object whose collider is under the screen point, or null.</summary>
	public static GameObject ObjectAtScreenPosition(Vector2 screenPosition)
	{
		return ObjectAtScreenPosition(screenPosition, false);
	}

	private static GameObject ObjectAtScreenPosition(Vector2 screenPosition, bool onUI)
	{
		Camera camera = Camera.main;
		if (camera == null)
		{
			return null;
		}
		Ray ray = camera.ScreenPointToRay(screenPosition);
		GameObject nearest = null;
		float nearestDistance = float.PositiveInfinity;
		foreach (Collider collider in FindObjectsOfType<Collider>())
		{
			RaycastHit hit;
			Transform uiRoot = SVUIManager.Instance == null ? null : SVUIManager.Instance.UIRoot;
			if (onUI != (uiRoot != null && collider.transform.IsChildOf(uiRoot)))
			{
				continue;
			}
			if (collider.Raycast(ray, out hit, Mathf.Infinity) && Vector3.Distance(ray.origin, hit.point) < nearestDistance)
			{
				nearestDistance = Vector3.Distance(ray.origin, hit.point);
				nearest = collider.gameObject;
			}
		}
		return nearest;
	}

	private void OnFingerDown(FingerGestures.Finger finger)
	{
		Dispatch(new SVFingerDownEvent(finger.Position));
	}

	private void OnFingerUp(FingerGestures.Finger finger)
	{
		Dispatch(new SVFingerUpEvent(finger.Position));
	}

	private void OnTap(TapGesture gesture)
	{
		SVTapEvent tap = new SVTapEvent(gesture);
		Dispatch(tap);
		GenericTouchListener.Instance.RaiseClick(tap.Selection);
	}

	private void OnDrag(DragGesture gesture)
	{
		Dispatch(new SVGestureEvent(gesture, gesture.Phase == ContinuousGesturePhase.Started ? GesturePhase.Begin : GesturePhase.End));
	}

	/// <summary>Hands the touch on; returns true when something took it.</summary>
	public bool Dispatch(SVGestureEvent gesture)
	{
		gesture.Selection = ObjectAtScreenPosition(gesture.Position, true);
		if (gesture.Selection != null)
		{
			return false;
		}
		gesture.Selection = ObjectAtScreenPosition(gesture.Position);
		foreach (IGestureListener listener in GetComponents<IGestureListener>())
		{
			if (listener.HandleGesture(gesture))
			{
				return true;
			}
		}
		LandExpansionManager lands = LandExpansionManager.Instance;
		if (gesture is SVTapEvent && lands != null && lands.OnTapWorld(lands.GetLandExpansion(lands.GetId(GroundPositionFromScreen(gesture.Position)))))
		{
			return true;
		}
		return gesture.Selection != null && EntityTouchController.Instance.HandleGestureOnObject(gesture, gesture.Selection);
	}
}
