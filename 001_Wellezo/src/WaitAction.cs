/*
 * Waits param1 seconds of frame time before completing, and blocks UI touch for that time when
 * param2 is true.
 */
using UnityEngine;

[PreserveAttribute(AllMembers = true)]
public class WaitAction : SVProtoActionController
{
	public float secondsToWait;
	private float _accumulatedTime;
	private bool _disableUITouch = true;

	public WaitAction(SVProtoAction data) : base(data)
	{
		secondsToWait = GetFloat(data.param1);
		_disableUITouch = GetBool(data.param2);
	}

	public override void Start()
	{
		if (_disableUITouch)
		{
			SVUIManager.DisableUITouch();
		}
	}

	public override void Update()
	{
		_accumulatedTime += Time.deltaTime;

		// Completes on the first frame where the summed delta reaches the target; for example, 1.0
		// s with 0.4 s frames completes on the third frame, at 1.2 s.
		if (_accumulatedTime >= secondsToWait)
		{
			// Re-enables touch only when Start disabled it, keeping the calls paired.
			if (_disableUITouch)
			{
				SVUIManager.EnableUITouch();
			}
			_isComplete = true;
		}
	}
}
