/*
 * Repeats an action on a scheduler by re-queuing a one-shot relative callback after each run, with
 * the first run one interval after construction.
 */
using System;

public class SchedulerProcess
{
	private bool _onceOnly;
	private long _intervalMS;
	private Action<SchedulerProcess> _action;
	private Scheduler _scheduler;
	
	private Scheduler.ScheduledCallback _callback;
    private bool _running = true;
	
	public SchedulerProcess(long intervalMS, Action<SchedulerProcess> action, Scheduler scheduler, bool onceOnly = false)
	{
		_intervalMS = intervalMS;
		_action = action;
		_scheduler = scheduler;
		_callback = SchedulerCallback;
		_onceOnly = onceOnly;
		
		_scheduler.OneTimeCallbackRelative(_intervalMS, _callback);
	}
	
	private void SchedulerCallback()
	{
        if (!_running)
        {
            return;
        }

		_action(this);
        
        // A Kill called inside the action, or once-only mode, ends the cycle and drops the
        // references; a Kill from outside makes the next callback return early.
        if (!_running || _onceOnly)
		{
			_action = null;
			_scheduler = null;
			_callback = null;
			return;
		}
        
        _scheduler.OneTimeCallbackRelative(_intervalMS, _callback);
	}
	
	public void Kill()
	{
        _running = false;
	}
}
