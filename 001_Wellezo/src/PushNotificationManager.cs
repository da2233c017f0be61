using UnityEngine;

/// <summary>
/// The game's push notifications. Before the device asks for permission the game shows its own
/// prompt; while that soft prompt is open no other dialog opens.
/// </summary>
public class PushNotificationManager : MonoBehaviour
{
	public static PushNotificationManager Instance { get; private set; }

	public bool SoftPromptIsOpen { get; set; }

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
