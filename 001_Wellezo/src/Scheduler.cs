using System;
using System.Collections.Generic;

/// <summary>
/// Calls callbacks once their time has come on the scheduler's own clock (milliseconds for the
/// local scheduler, seconds for the server's). Callbacks due at the same time run in the order
/// they were scheduled; a callback may schedule another, which runs as soon as it is due.
/// </summary>
public class Scheduler
{
	public delegate void ScheduledCallback();

	private readonly Func<long> _clock;
	private readonly List<KeyValuePair<long, ScheduledCallback>> _pending = new List<KeyValuePair<long, ScheduledCallback>>();

	public Scheduler(Func<long> clock)
	{
		_clock = clock;
	}

	public void OneTimeCallbackAbsolute(long timestamp, ScheduledCallback callback)
	{
		int index = _pending.FindIndex(p => p.Key > timestamp);
		var entry = new KeyValuePair<long, ScheduledCallback>(timestamp, callback);
		if (index < 0)
		{
			_pending.Add(entry);
		}
		else
		{
			_pending.Insert(index, entry);
		}
	}

	public void OneTimeCallbackRelative(long delay, ScheduledCallback callback)
	{
		OneTimeCallbackAbsolute(_clock() + delay, callback);
	}

	/// <summary>Runs the action once after the delay unless the returned process is killed first.</summary>
	public SchedulerProcess CancellableOneTimeCallbackRelative(long delay, Action<SchedulerProcess> action)
	{
		return new SchedulerProcess(delay, action, this, true);
	}

	/// <summary>Runs every callback that is due by the clock now.</summary>
	public void RunCallbacks()
	{
		long now = _clock();
		while (_pending.Count > 0 && _pending[0].Key <= now)
		{
			ScheduledCallback callback = _pending[0].Value;
			_pending.RemoveAt(0);
			callback();
		}
	}
}
