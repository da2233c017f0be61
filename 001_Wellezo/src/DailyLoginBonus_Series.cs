using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's run through a daily visit calendar: one visit's reward a server day, the days
/// collected and missed, and the final reward, kept in the save.
/// </summary>
public class DailyLoginBonus_Series
{
	public readonly ProtoDailyLoginSeriesReward_Series proto;

	public int lastRewardedDate;

	public long lastRewardTimestamp;

	public long seriesStartTimeStamp;

	public bool collectedFinalReward;

	public bool motdSeen;

	public List<string> dateIdsRewarded = new List<string>();

	public DailyLoginBonus_Series(ProtoDailyLoginSeriesReward_Series proto, long startTimestamp)
	{
		this.proto = proto;
		seriesStartTimeStamp = startTimestamp;
	}

	/// <summary>The day of the series that the server's clock is in, from 0.</summary>
	public int ServerDayIndex
	{
		get { return (int)((DailyLoginBonusManager.Now - seriesStartTimeStamp) / DailyLoginBonusConstants.MISC.SECONDS_IN_DAY); }
	}

	/// <summary>Whether a visit was collected on the server's current day.</summary>
	public bool CollectedToday
	{
		get { return lastRewardTimestamp > 0 && (lastRewardTimestamp - seriesStartTimeStamp) / DailyLoginBonusConstants.MISC.SECONDS_IN_DAY >= ServerDayIndex; }
	}

	/// <summary>Past server days on which no visit was collected.</summary>
	public int DaysMissed
	{
		get { return Math.Max(0, ServerDayIndex - (lastRewardedDate - (CollectedToday ? 1 : 0))); }
	}

	/// <summary>
	/// The visit that unlocks the final reward: the unlock day setting's (by default the 18th), at
	/// most the last visit.
	/// </summary>
	public int RewardUnlockDay
	{
		get { return Math.Min(SVProtoDatabase.GetSettingOrDefault("DailyLoginBonus_UnlockDay", DailyLoginBonusConstants.MISC.DEFAULT_UNLOCK_DAY), proto.Dates.Count); }
	}

	public bool CanGetFinalReward
	{
		get { return !collectedFinalReward && lastRewardedDate >= RewardUnlockDay; }
	}

	public long TimeLeftToFeatureEnd()
	{
		return Math.Max(0L, seriesStartTimeStamp + (long)proto.Dates.Count * DailyLoginBonusConstants.MISC.SECONDS_IN_DAY - DailyLoginBonusManager.Now);
	}

	/// <summary>
	/// Sets each visit's state: collected up to the last one, the next one active unless a visit
	/// was collected today, lapsed where the days left can no longer reach it, else ready.
	/// </summary>
	public void RefreshStates()
	{
		int daysLeft = proto.Dates.Count - ServerDayIndex - (CollectedToday ? 1 : 0);
		foreach (ProtoDailyLoginSeriesReward_Date date in proto.Dates)
		{
			date.Refresh();
			if (date.day <= lastRewardedDate)
			{
				date.state = ProtoDailyLoginSeriesReward_Date.State.Collected;
			}
			else if (date.day > lastRewardedDate + daysLeft)
			{
				date.state = ProtoDailyLoginSeriesReward_Date.State.Lapsed;
			}
			else if (date.day == lastRewardedDate + 1 && !CollectedToday)
			{
				date.state = ProtoDailyLoginSeriesReward_Date.State.Active;
			}
			else
			{
				date.state = ProtoDailyLoginSeriesReward_Date.State.Ready;
			}
		}
	}

	public bool HasActiveDate()
	{
		RefreshStates();
		return proto.Dates.Any(d => d.state == ProtoDailyLoginSeriesReward_Date.State.Active);
	}

	/// <summary>Marks the visit collected if it is today's; the caller hands out its reward.</summary>
	public bool CollectRewards(string dateId, Vector3 position)
	{
		RefreshStates();
		ProtoDailyLoginSeriesReward_Date date = proto.Dates.FirstOrDefault(d => d.id == dateId);
		if (date == null || date.state != ProtoDailyLoginSeriesReward_Date.State.Active)
		{
			return false;
		}
		dateIdsRewarded.Add(dateId);
		lastRewardedDate = date.day;
		lastRewardTimestamp = DailyLoginBonusManager.Now;
		RefreshStates();
		SVGameManager.RequestSaveUserBlob();
		return true;
	}

	/// <summary>Marks the final reward collected once it is unlocked, then calls onComplete to grant it.</summary>
	public void CollectFinalReward(Action onComplete)
	{
		if (!CanGetFinalReward)
		{
			return;
		}
		collectedFinalReward = true;
		SVGameManager.RequestSaveUserBlob();
		if (onComplete != null)
		{
			onComplete();
		}
	}

	public string GetFinalRewardName()
	{
		return proto.rewardId;
	}

	public BlobSaveDictionary ToBlob()
	{
		var data = new BlobSaveDictionary();
		data.Add("id", proto.id);
		data.Add(DailyLoginBonusConstants.PROPERTIES.DLB_SERIES.SERIES_START_TIME_STAMP, seriesStartTimeStamp);
		data.Add(DailyLoginBonusConstants.PROPERTIES.DLB_SERIES.LAST_REWARDED_DATE, lastRewardedDate);
		data.Add(DailyLoginBonusConstants.PROPERTIES.DLB_SERIES.LAST_REWARD_TIME_STAMP, lastRewardTimestamp);
		data.Add(DailyLoginBonusConstants.PROPERTIES.DLB_SERIES.COLLECTED_FINAL_REWARD, collectedFinalReward);
		data.Add(DailyLoginBonusConstants.PROPERTIES.DLB_SERIES.DLB_MOTD_SEEN, motdSeen);
		data.Add(DailyLoginBonusConstants.PROPERTIES.DLB_SERIES.DATE_IDS_REWARDED, string.Join(",", dateIdsRewarded));
		return data;
	}

	public void FromBlob(Dictionary<string, object> data)
	{
		object value;
		if (data.TryGetValue(DailyLoginBonusConstants.PROPERTIES.DLB_SERIES.SERIES_START_TIME_STAMP, out value)) seriesStartTimeStamp = Convert.ToInt64(value);
		if (data.TryGetValue(DailyLoginBonusConstants.PROPERTIES.DLB_SERIES.LAST_REWARDED_DATE, out value)) lastRewardedDate = Convert.ToInt32(value);
		if (data.TryGetValue(DailyLoginBonusConstants.PROPERTIES.DLB_SERIES.LAST_REWARD_TIME_STAMP, out value)) lastRewardTimestamp = Convert.ToInt64(value);
		if (data.TryGetValue(DailyLoginBonusConstants.PROPERTIES.DLB_SERIES.COLLECTED_FINAL_REWARD, out value)) collectedFinalReward = Convert.ToBoolean(value);
		if (data.TryGetValue(DailyLoginBonusConstants.PROPERTIES.DLB_SERIES.DLB_MOTD_SEEN, out value)) motdSeen = Convert.ToBoolean(value);
		if (data.TryGetValue(DailyLoginBonusConstants.PROPERTIES.DLB_SERIES.DATE_IDS_REWARDED, out value)) dateIdsRewarded = value.ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
	}
}
