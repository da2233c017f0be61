using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class DialogManager : MonoBehaviour
{

	public static DialogManager Instance;
	public float IdleSeconds;

	class OpenAction
	{
		public Action callback;
		public Func<bool> requirements;
	}
	List<OpenAction> openActions = new List<OpenAction>(0);

	public float WaitDuration = 1f;

	public DialogManager()
	{
		if (GetType() == typeof(DialogManager))
		{
			Instance = this;
		}
	}

	void Start()
	{
		SVEngineNotifications.UICloseDialog += CloseDialogCallback;

		// We need to consume dialogs regardless of the state of the game, so run this action in a coroutine.
		StartCoroutine(TimerLoop());
	}

	void OnDestroy()
	{
		SVEngineNotifications.UICloseDialog -= CloseDialogCallback;
		Instance = null;
	}

	void CloseDialogCallback(string dialogId)
	{
		AttemptOpen();
	}

	/// <summary>
	/// Keeps opening queued dialogs until one is open or none has its requirements met; takes the
	/// first ready entry in queue order.
	/// </summary>
	void AttemptOpen() {
		if (openActions.Count > 0)
		{
			while (!SVUIManager.Instance.AnyOpenDialogs())
			{
				OpenAction ret = null;
				foreach (OpenAction a in openActions)
				{
					if (a.requirements == null || a.requirements.Invoke())
					{
						ret = a;
						break;
					}
				}
				if (ret != null)	// This dialog needs to be shown
				{
					// Removed before invoking so a callback that calls Add or AttemptOpen never
					// sees itself still queued.
					openActions.Remove(ret);
					ret.callback.Invoke();
				}
				else	// either there are no dialogs requiring updates, or all dialogs were clicked away
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Add the specified callback and requirements to be executed on the next available update.
	/// </summary>
	/// <param name="callback">Callback.</param>
	/// <param name="requirements">Delegate that returns true when the requirements have been met. null means no requirements</param>
	public void Add(Action callback, Func<bool> requirements = null)
	{
		// Queues only when something is open, queued, or the push soft prompt shows; otherwise
		// runs at once, skipping requirements.
		if (this.AnyQueuedDialogs())
		{
			OpenAction act = new OpenAction();
			act.callback = callback;
			act.requirements = requirements;
			openActions.Add(act);
		}
		else
		{
			callback.Invoke();
		}
	}

	/// <summary>
	/// Opens the custom dialog, if there are no open or queued dialogs. Null if not open.
	/// </summary>
	/// <returns>The custom dialog.</returns>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public T OpenCustomDialog<T>() where T : Component
	{
		if (!this.AnyQueuedDialogs())
		{
			return SVUIManager.Instance.OpenCustomDialog<T>();
		}
		return default(T);
	}

	/// <summary>
	/// Opens the dialog, if there are not open or queued dialogs. Null if not open.
	/// </summary>
	/// <returns>The dialog.</returns>
	public GameObject OpenDialog(SVDialog prefab)
	{
		if (!this.AnyQueuedDialogs())
		{
			return SVUIManager.Instance.OpenDialog(prefab);
		}
		return null;
	}

	/// <summary>
	/// Determines whether there are any queued up dialogs, or currently open dialogs
	/// </summary>
	/// <returns><c>true</c> if there are queued dialogs or currently open dialogs; otherwise, <c>false</c>.</returns>
	public bool AnyQueuedDialogs()
	{
		// An open push soft prompt counts as a queued dialog, blocking direct opens and forcing
		// Add to queue.
		if (PushNotificationManager.Instance.SoftPromptIsOpen)
		{
			return true;
		}
			return	openActions.Count > 0 || SVUIManager.Instance.AnyOpenDialogs();
		}

	/// <summary>
	/// Returns the number of queued dialogs not currently open.  Does not count open dialogs.
	/// </summary>
	/// <returns>The number of dialogs queued but not open.</returns>
	public int NumQueuedDialogs()
	{
		return openActions.Count;
	}

	/// <summary>
	/// Polls every WaitDuration seconds so entries whose requirements become true later still open
	/// without a close event.
	/// </summary>
	IEnumerator TimerLoop()
	{
		while(true)
		{
			if (openActions.Count > 0)
			{
				AttemptOpen();
			}
			yield return new WaitForSeconds(WaitDuration);
		}
	}

	void Update()
	{
		// Idle time resets whenever a dialog is open or the UI manager is absent.
		if (SVUIManager.Instance == null || SVUIManager.Instance.AnyOpenDialogs())
		{
			IdleSeconds = 0;
		}
		else
		{
			IdleSeconds += Time.deltaTime;
		}
	}

}
