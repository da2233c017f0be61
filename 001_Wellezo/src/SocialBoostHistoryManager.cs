/*
 * Adds the boost points BoostCollectionManager reports into one bucket per server day, drops
 * buckets 21 or more days old whenever points arrive, and saves and restores the buckets through
 * the user blob, keyed by day numbers as invariant-culture strings. The average reads those same
 * buckets.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The boost points the player has collected, by day, kept in the save for the last 21 days.
/// </summary>
public class SocialBoostHistoryManager : MonoBehaviour, IUserBlobCallbacks2
{
	public const int HISTORY_DAYS = 21;

	public static SocialBoostHistoryManager Instance { get; private set; }

	private readonly Dictionary<long, int> _pointsByDay = new Dictionary<long, int>();

	/// <summary>The boost points collected a day, on average over the last 21 days.</summary>
	public int getAvgBoostCollectionPoints
	{
		get
		{
			long today = Today();
			// Takes today and the 20 days before it and always divides by 21 with integer
			// division, so days with no points count as zero: 50 points in the window give 2.
			return _pointsByDay.Where(day => day.Key > today - HISTORY_DAYS).Sum(day => day.Value) / HISTORY_DAYS;
		}
	}

	public void Awake()
	{
		Instance = this;
		BoostCollectionManager.OnBoostPointsAdded += OnBoostPointsAdded;
		SVGameManager.Instance.RegisterComponentForUserBlob(this);
	}

	private void OnDestroy()
	{
		BoostCollectionManager.OnBoostPointsAdded -= OnBoostPointsAdded;
		if (Instance == this)
		{
			Instance = null;
		}
	}

	private static long Today()
	{
		// Whole days of server time, so the buckets roll over by the server's clock.
		return NetStatus.GetServerAuthoritativeTime("socialBoosts") / SVTime.kSecondsInDay;
	}

	private void OnBoostPointsAdded(int addedPoints)
	{
		long today = Today();
		int points;
		_pointsByDay.TryGetValue(today, out points);
		_pointsByDay[today] = points + addedPoints;
		// ToList copies the keys first, so removing entries inside the loop doesn't break the
		// enumeration.
		foreach (long old in _pointsByDay.Keys.Where(day => day <= today - HISTORY_DAYS).ToList())
		{
			_pointsByDay.Remove(old);
		}
		SVGameManager.RequestSaveUserBlob();
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		foreach (KeyValuePair<long, int> day in _pointsByDay)
		{
			data.Add(day.Key.ToString(CultureInfo.InvariantCulture), day.Value);
		}
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		_pointsByDay.Clear();
		foreach (string day in membersAndValues.Keys)
		{
			_pointsByDay[long.Parse(day, CultureInfo.InvariantCulture)] = membersAndValues.GetOrDefault(day, 0);
		}
	}
}
