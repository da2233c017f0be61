using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The daily visit calendar: picks the series the player runs (the first whose requirements hold),
/// gives its visits' states and multipliers by the server's day, opens its dialogs, and keeps the
/// series in the save.
/// </summary>
public class DailyLoginBonusManager : MonoBehaviour, IUserBlobCallbacks2
{
	public const string CalendarDialog = "UI-Prefabs/DailyLoginBonus_Calendar";

	public const string RewardDialog = "UI-Prefabs/DailyLoginBonus_Reward";

	public const string ConfirmationDialog = "UI-Prefabs/DailyLoginBonus_Confirmation";

	private DailyLoginBonus_Series _activeSeries;

	private Dictionary<string, object> _savedSeries;

	private GameObject _gameboardObject;

	public static DailyLoginBonusManager Instance { get; private set; }

	/// <summary>The server's time, which the calendar's days go by.</summary>
	public static long Now
	{
		get { return NetStatus.GetServerAuthoritativeTime(DailyLoginBonusConstants.MISC.DAILY_LOGIN_BONUS); }
	}

	public void Awake()
	{
		Instance = this;
		SVGameManager.Instance.RegisterComponentForUserBlob(this, DailyLoginBonusConstants.MISC.DAILY_LOGIN_BONUS);
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>On in its experiment, with a series running that has not ended.</summary>
	public bool IsFeatureReady()
	{
		if (EosManager.Instance.GetExperimentVariantAsInt(DailyLoginBonusConstants.EXPERIMENTS.TT_DLB_MASTER) <= 0)
		{
			return false;
		}
		DailyLoginBonus_Series series = GetActiveSeries();
		return series != null && series.TimeLeftToFeatureEnd() > 0;
	}

	public bool hasUnclaimedReward()
	{
		return IsFeatureReady() && GetActiveSeries().HasActiveDate();
	}

	/// <summary>
	/// The series the player runs: the saved one, else the first whose requirements hold, starting
	/// at the beginning of the server's current day.
	/// </summary>
	public DailyLoginBonus_Series GetActiveSeries()
	{
		if (_activeSeries != null && _activeSeries.TimeLeftToFeatureEnd() > 0)
		{
			return _activeSeries;
		}
		string previous = _activeSeries != null ? _activeSeries.proto.id : null;
		object savedId;
		ProtoDailyLoginSeriesReward_Series proto = null;
		if (_activeSeries == null && _savedSeries != null && _savedSeries.TryGetValue("id", out savedId))
		{
			proto = SVProtoDatabase.GetDataByTypeAndId<ProtoDailyLoginSeriesReward_Series>(savedId.ToString());
		}
		if (proto != null)
		{
			_activeSeries = new DailyLoginBonus_Series(WithDates(proto), 0);
			_activeSeries.FromBlob(_savedSeries);
			_savedSeries = null;
			return GetActiveSeries();
		}
		proto = SVProtoDatabase.GetDataByType<ProtoDailyLoginSeriesReward_Series>(false).Values
			.FirstOrDefault(s => s.id != previous && s.requirementsExpression.EvaluateOrDefault(true));
		_savedSeries = null;
		long now = Now;
		_activeSeries = proto == null ? null : new DailyLoginBonus_Series(WithDates(proto), now - now % DailyLoginBonusConstants.MISC.SECONDS_IN_DAY);
		return _activeSeries;
	}

	public DailyLoginBonus_Series GetSeries(string seriesId)
	{
		return _activeSeries != null && _activeSeries.proto.id == seriesId ? _activeSeries : null;
	}

	private static ProtoDailyLoginSeriesReward_Series WithDates(ProtoDailyLoginSeriesReward_Series proto)
	{
		proto.Dates = SVProtoDatabase.GetDataByType<ProtoDailyLoginSeriesReward_Date>(false).Values.Where(d => d.seriesId == proto.id).OrderBy(d => d.day).ToList();
		return proto;
	}

	/// <summary>
	/// The multiplier of a visit's reward: the day-th of the comma-separated multipliers setting,
	/// the last one past its end, 1 without the setting.
	/// </summary>
	public int GetMultiplierForDay(int day)
	{
		ProtoSetting setting = SVProtoDatabase.GetSetting(DailyLoginBonusConstants.PROTO.DLB_REWARD_MULTIPLIER);
		if (setting == null || string.IsNullOrEmpty(setting.stringValue))
		{
			return 1;
		}
		string[] multipliers = setting.stringValue.Split(',');
		return int.Parse(multipliers[Mathf.Clamp(day - 1, 0, multipliers.Length - 1)], CultureInfo.InvariantCulture);
	}

	public int GetDaysMissed()
	{
		DailyLoginBonus_Series series = GetActiveSeries();
		return series == null ? 0 : series.DaysMissed;
	}

	public void RegisterGameboardObject(GameObject gameboardObject)
	{
		_gameboardObject = gameboardObject;
	}

	/// <summary>Opens the calendar with its visits' states refreshed.</summary>
	public void openDailyLoginSeriesDialog()
	{
		if (!IsFeatureReady())
		{
			return;
		}
		GetActiveSeries().RefreshStates();
		SVUIManager.Instance.OpenDialogByName(CalendarDialog);
	}

	/// <summary>Opens the reward screen of a raffle's loot table; onComplete runs when it closes.</summary>
	public void showRewardScreen(string rewardId, Action onComplete)
	{
		GameObject dialog = SVUIManager.Instance.OpenDialogByName(RewardDialog);
		dialog.GetComponent<SVDialog>().CloseDelegate = onComplete;
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		if (_activeSeries != null)
		{
			data.Add(DailyLoginBonusConstants.BLOB_KEYS.ACTIVE_SERIES, _activeSeries.ToBlob());
		}
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		object series;
		membersAndValues.TryGetValue(DailyLoginBonusConstants.BLOB_KEYS.ACTIVE_SERIES, out series);
		_savedSeries = series as Dictionary<string, object>;
		_activeSeries = null;
	}
}
