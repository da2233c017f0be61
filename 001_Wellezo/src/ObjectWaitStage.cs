using System;
using UnityEngine;

/// <summary>
/// A board object's wait: once begun, it is done when the wait has passed by game time. As it
/// begins it tells ObjectWaitStarted (with the item it waits for), which may set WaitTimeOverride.
/// </summary>
public class ObjectWaitStage : MonoBehaviour
{
	public static event Action<ObjectWaitStage, string> ObjectWaitStarted;

	/// <summary>The wait, in seconds, of the wait beginning now instead of its own; -1 for none.</summary>
	public int WaitTimeOverride = -1;

	private float _doneAt = float.PositiveInfinity;

	public bool IsDone { get { return Time.time >= _doneAt; } }

	public void BeginWait(string itemId, int waitSeconds)
	{
		if (ObjectWaitStarted != null)
		{
			ObjectWaitStarted(this, itemId);
		}
		_doneAt = Time.time + (WaitTimeOverride >= 0 ? WaitTimeOverride : waitSeconds);
		WaitTimeOverride = -1;
	}
}
