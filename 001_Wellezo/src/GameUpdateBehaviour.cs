using System;

/// <summary>
/// A MonoBehaviour singleton whose only purpose is to simulate a static IUpdateable interface
/// since static interfaces are currently not allowed.
/// </summary>
public class GameUpdateBehaviour : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// The events are static, so registration works without a reference to the instance. Handlers
    /// only run while an active instance of this behaviour exists in the scene.
    /// </summary>
    private static event System.Action UpdateEvent;
    private static event System.Action LateUpdateEvent;


	void Start()
	{
	}

	// Update is called once per frame
	void Update()
    {
		// An event with no subscribers is null, so invoking it without this check would throw.
		if (UpdateEvent != null)
		{
			UpdateEvent();
		}
	}
	void LateUpdate()
	{
		if (LateUpdateEvent != null)
		{
			LateUpdateEvent();
		}
	}
	public static void RegisterForUpdate(System.Action handler)
	{
		// Adding the same handler twice makes it run twice per frame.
		UpdateEvent += handler;
	}
	public static void RegisterForLateUpdate(System.Action handler)
	{
		LateUpdateEvent += handler;
	}
	public static void UnRegisterForUpdate(System.Action handler)
    {
        // Removing a handler that was never added has no effect.
        UpdateEvent -= handler;
    }
	public static void UnRegisterForLateUpdate(System.Action handler)
	{
		LateUpdateEvent -= handler;
	}
}
