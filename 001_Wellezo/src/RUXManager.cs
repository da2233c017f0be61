using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The returning player's welcome: a player who comes back after the lapse setting's days away
/// gets the daily drip (a daily gift with its news card) for the drip setting's days, in its
/// experiment. The last visit and the drip's end are kept in the save.
/// </summary>
public class RUXManager : MonoBehaviour, IUserBlobCallbacks2
{
	public const string Experiment = "tt_rux_daily_drip";

	private long _lastSeen;

	private long _dailyDripEnd;

	public static RUXManager Instance { get; private set; }

	/// <summary>Raised once the manager has read the save and started or not the daily drip.</summary>
	public static event Action RUXInitialized;

	private static long Now
	{
		get { return NetStatus.GetServerAuthoritativeTime("RUX"); }
	}

	public int TimeUntilDailyDripEnds
	{
		get { return (int)Math.Max(0L, _dailyDripEnd - Now); }
	}

	public string RUXStatKingdom
	{
		get { return "rux_daily_drip"; }
	}

	public string RUXStatVariant
	{
		get { return "variant_" + EosManager.Instance.GetExperimentVariantAsInt(Experiment); }
	}

	/// <summary>The day of the daily drip, from 1.</summary>
	public string RUXStatDay
	{
		get { return "day_" + (SVProtoDatabase.GetSettingOrDefault("RUX_DailyDripDays", 3) - (TimeUntilDailyDripEnds - 1) / SVTime.kSecondsInDay); }
	}

	public void Awake()
	{
		Instance = this;
		SVGameManager.Instance.RegisterComponentForUserBlob(this);
		SVEngineNotifications.GameDidLoad += OnGameDidLoad;
	}

	/// <summary>
	/// Once the game is loaded and the server's clock known, starts the daily drip when the last
	/// visit is the lapse's days ago or more.
	/// </summary>
	private void OnGameDidLoad()
	{
		long now = Now;
		if (_lastSeen > 0 && now - _lastSeen >= SVProtoDatabase.GetSettingOrDefault("RUX_LapsedDays", 7) * (long)SVTime.kSecondsInDay)
		{
			_dailyDripEnd = now + SVProtoDatabase.GetSettingOrDefault("RUX_DailyDripDays", 3) * (long)SVTime.kSecondsInDay;
		}
		_lastSeen = now;
		SVGameManager.RequestSaveUserBlob();
		RUXInitialized?.Invoke();
	}

	private void OnDestroy()
	{
		SVEngineNotifications.GameDidLoad -= OnGameDidLoad;
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public bool ShouldShowDailyDrip()
	{
		return EosManager.Instance.GetExperimentVariantAsInt(Experiment) > 0 && TimeUntilDailyDripEnds > 0;
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		data.Add("lastSeen", Math.Max(_lastSeen, Now));
		data.Add("dailyDripEnd", _dailyDripEnd);
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		object value;
		_lastSeen = membersAndValues.TryGetValue("lastSeen", out value) ? Convert.ToInt64(value) : 0;
		_dailyDripEnd = membersAndValues.TryGetValue("dailyDripEnd", out value) ? Convert.ToInt64(value) : 0;
	}
}
