/*
 * Fires a callback when a target timestamp passes, using a cancellable relative callback on the
 * local scheduler. Each new timestamp kills the pending callback first, so only the latest one
 * fires. A past timestamp fires at once, and NO_END_TIMESTAMP never fires yet counts as active.
 */
using System;
public class TimestampTimer
{
	public const long NO_END_TIMESTAMP = long.MaxValue;
	
	protected long _timestamp;
	protected SchedulerProcess _schedulerProcess;
	protected Action<TimestampTimer> _callback;
	
	public long GetTimestamp()
	{
		return _timestamp;
	}
	
	public SchedulerProcess GetSchedulerProcess()
	{
		return _schedulerProcess;
	}
	
	public bool IsActive()
	{
		if (_timestamp == NO_END_TIMESTAMP)
		{
			return true;
		}
		
		return _schedulerProcess != null;
	}
	
	public void SetCallback(Action<TimestampTimer> newCallback)
	{
		_callback = newCallback;
	}
	
	public void SetTimestamp(long newTimestamp)
	{
		// Setting the same value again changes nothing and keeps the pending callback.
		if (_timestamp != newTimestamp)
		{
			_timestamp = newTimestamp;
			
			if (_schedulerProcess != null)
			{
				_schedulerProcess.Kill();
				_schedulerProcess = null;
			}
			
			if (_timestamp != NO_END_TIMESTAMP)
			{
				Scheduler scheduler = SchedulerManager.Instance.Scheduler();
				// The seconds left become milliseconds, so 2.5 s left schedules a 2500 ms
				// callback.
				float secondsUntil = SVTime.SecondsUntil(_timestamp);
				//Only sign up for the callback if still greater than 0 seconds
				if (secondsUntil > 0.0f)
				{
					//This is the callback for when the timestamp is complete
					_schedulerProcess = scheduler.CancellableOneTimeCallbackRelative((long)(secondsUntil * 1000.0f), OnTimerEnd);	
				}else
				{
					OnTimerEnd(null);
				}
			}
		}
	}
	
	
	public void OnTimerEnd(SchedulerProcess schedulerProcess)
	{
		if (_schedulerProcess != null)
		{
			_schedulerProcess.Kill();
			_schedulerProcess = null;
		}
		
		if (_callback != null)
		{
			_callback(this);
		}
	}

}
