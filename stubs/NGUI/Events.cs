// Stand-in for NGUI's input side (a third-party Unity UI library that no registry serves): there is
// no touch screen, so UICamera.Notify is how a test or the start clicks: it sends the message to
// every component of the object, as NGUI does for a tap. UIButton runs its onClick delegates on a
// click while it is enabled. An EventDelegate is a callback set in code, or, as a layout saves it,
// a target component and the name of its method to call.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	readonly Callback _callback;

	/// <summary>The component whose method the delegate calls.</summary>
	public MonoBehaviour target;

	/// <summary>The name of the target's method, one without parameters.</summary>
	public string methodName;

	/// <summary>An empty delegate, as a layout's is made before its target and method are set.</summary>
	public EventDelegate() { }

	public EventDelegate(Callback call) { _callback = call; }

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute()
	{
		if (_callback != null)
		{
			_callback();
			return;
		}
		if (target == null || string.IsNullOrEmpty(methodName)) return;
		MethodInfo method = null;
		for (System.Type type = target.GetType(); method == null && type != null; type = type.BaseType)
			method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
		if (method == null) throw new System.MissingMethodException(target.GetType().Name, methodName);
		try
		{
			method.Invoke(target, null);
		}
		catch (TargetInvocationException e)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray()) del.Execute();
	}

	public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool isEnabled { get; set; } = true;

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UICamera : MonoBehaviour
{
	/// <summary>The camera the last event came through.</summary>
	public static Camera currentCamera;
	/// <summary>Where the last touch hit the scene.</summary>
	public static RaycastHit lastHit;

	/// <summary>The camera that draws the world: the scene's main camera.</summary>
	public static Camera mainCamera { get { return Camera.main; } }

	/// <summary>
	/// Sends the event message (such as "OnClick") to the object, as a touch on it would; the event
	/// comes through the scene's camera.
	/// </summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		currentCamera = Camera.main;
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}

public static class NGUITools
{
	/// <summary>A new child GameObject of the parent, on its layer.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		var go = new GameObject("GameObject");
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>A copy of the prefab as a child of the parent, on its layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab, parent == null ? null : parent.transform);
		if (parent != null) go.layer = parent.layer;
		return go;
	}

	public static T AddWidget<T>(GameObject go, int depth) where T : UIWidget
	{
		T widget = AddChild(go).AddComponent<T>();
		widget.depth = depth;
		return widget;
	}

	public static void Destroy(Object obj) { Object.Destroy(obj); }

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	public static void SetActiveChildren(GameObject go, bool state)
	{
		foreach (Transform child in go.transform) child.gameObject.SetActive(state);
	}

	/// <summary>The camera that draws the layer: the scene's first camera.</summary>
	public static Camera FindCameraForLayer(int layer) { return Camera.main; }
}

/// <summary>Forwards the presses and drags on its object to the target.</summary>
public class UIForwardEvents : MonoBehaviour
{
	public GameObject target;
	public bool onPress;
	public bool onDrag;

	void OnPress(bool isPressed)
	{
		if (onPress && target != null) UICamera.Notify(target, "OnPress", isPressed);
	}

	void OnDrag(Vector2 delta)
	{
		if (onDrag && target != null) UICamera.Notify(target, "OnDrag", delta);
	}
}
