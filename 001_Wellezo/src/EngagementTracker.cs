using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// How engaged the player is, for matchmaking: the mill actions per day and the sessions per
/// week, each an average over the time since its first count, kept in the player's save.
/// </summary>
public class EngagementTracker : MonoBehaviour, IUserBlobCallbacks2
{
	/// <summary>A count averaged over periods of a length, since the first count.</summary>
	public class Average
	{
		private readonly long _periodSeconds;

		public double Total { get; private set; }
		public long Since { get; private set; }

		public Average(long periodSeconds)
		{
			_periodSeconds = periodSeconds;
		}

		public void Increment(double amount)
		{
			if (Since == 0)
			{
				Since = SVTime.CurrentUnix();
			}
			Total += amount;
			SVGameManager.RequestSaveUserBlob();
		}

		/// <summary>The count per period; the first period counts whole.</summary>
		public double CurrentAverage
		{
			get { return Since == 0 ? 0 : Total / Math.Max(1, (SVTime.CurrentUnix() - Since + _periodSeconds - 1) / _periodSeconds); }
		}

		public string Save()
		{
			return Total.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Since;
		}

		public void Restore(string saved)
		{
			string[] parts = saved.Split(',');
			if (parts.Length == 2)
			{
				Total = double.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture);
				Since = long.Parse(parts[1]);
			}
		}
	}

	public static EngagementTracker Instance { get; private set; }

	public readonly Average MillActionsPerDay = new Average(SVTime.kSecondsInDay);
	public readonly Average SessionsPerWeek = new Average(7 * SVTime.kSecondsInDay);

	public void Awake()
	{
		Instance = this;
		SVGameManager.Instance.RegisterComponentForUserBlob(this);
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		data.Add("millActionsPerDay", MillActionsPerDay.Save());
		data.Add("sessionsPerWeek", SessionsPerWeek.Save());
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		MillActionsPerDay.Restore(membersAndValues.GetOrDefault("millActionsPerDay", string.Empty));
		SessionsPerWeek.Restore(membersAndValues.GetOrDefault("sessionsPerWeek", string.Empty));
	}
}
