/*
 * Keeps one instance that owns two schedulers, one clocked by local Unix milliseconds and one by
 * NetStatus.ServerTime, and polls both every frame. Static helpers queue one-shot callbacks at an
 * absolute timestamp in seconds. They return false rather than queuing when no instance exists
 * yet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class SchedulerManager : MonoBehaviour
{
	private static SchedulerManager _instance;
	public static SchedulerManager Instance { get{ return _instance; }}
	
	private Scheduler _scheduler;
	private Scheduler _serverScheduler;
	private long _initTimeMS;
	public void  Awake ()
	{
		// Only the first Awake registers the startup initializer and becomes the instance; later
		// copies set nothing up.
		if (_instance == null)
		{
			SVStartupManager.AddInitializer(new SVInitializerCoroutine(StartupInitializer), GetDependencies());
			
			_scheduler = new Scheduler(UnixTimeMS);
			_serverScheduler = new Scheduler(ServerUnixTimeSeconds);
			_instance = this;
			_initTimeMS = SVTime.CurrentUnixMS();
		}
	}
	
	public Scheduler Scheduler() {
		return _scheduler;
	}
	
	public Scheduler ServerScheduler()
	{
		return _serverScheduler;
	}
	
	private void Update()
	{
		//This will run the normal kind of scheduled callbacks
		_scheduler.RunCallbacks();
		//This will run all server based callbacks
		_serverScheduler.RunCallbacks();
	}
	
	public long UnixTimeMS()
	{			
		return SVTime.CurrentUnixMS();
	}
	
	public long ServerUnixTimeSeconds()
	{
		return NetStatus.ServerTime;
	}
	
	public static  bool ScheduleWithLocalTimestamp(long timestampSeconds, Scheduler.ScheduledCallback callback)
	{
		if (SchedulerManager._instance != null && SchedulerManager.Instance.Scheduler() != null)
		{
			// The local clock counts milliseconds, so a timestamp of 5 seconds is queued at 5000.
			SchedulerManager.Instance.Scheduler().OneTimeCallbackAbsolute(timestampSeconds * 1000, callback);
			return true;
		}else{
			return false;
		}
	}
	
	public static bool ScheduleWithServerTimestamp(long timestampSeconds, Scheduler.ScheduledCallback callback)
	{
		// While server time reads -1, no server callback is queued and the caller gets false.
		if (NetStatus.ServerTime == -1)
		{
			return false;
		}
		
		if (SchedulerManager._instance != null && SchedulerManager.Instance.Scheduler() != null)
		{
			SchedulerManager.Instance.ServerScheduler().OneTimeCallbackAbsolute(timestampSeconds, callback);
			return true;
		}else{
			return false;
		}
	}
	
	public System.Type[] GetDependencies()
	{
		return new System.Type[]{};
	}
	
	public IEnumerator StartupInitializer()
	{
		yield break;
	}

}
