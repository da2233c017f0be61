using System;
using System.Text;

/// <summary>
/// The device's clock in unix seconds and milliseconds, and the conversions and countdown text
/// that the game builds from it.
/// </summary>
public static class SVTime
{
	public const int kSecondsInMinute = 60;
	public const int kSecondsInHour = 60 * kSecondsInMinute;
	public const int kSecondsInDay = 24 * kSecondsInHour;

	static readonly DateTime s_epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static long CurrentUnix()
	{
		return CurrentUnixMS() / 1000;
	}

	public static long CurrentUnixMS()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	/// <summary>
	/// Seconds from now until the timestamp, with the fraction of the current second; negative
	/// once it has passed.
	/// </summary>
	public static float SecondsUntil(long timestamp)
	{
		return (timestamp * 1000 - CurrentUnixMS()) / 1000f;
	}

	/// <summary>
	/// Seconds until the timestamp by the time the server gives for the feature.
	/// </summary>
	public static float SecondsUntilWithFeatureOffset(string feature, long timestamp)
	{
		return timestamp - NetStatus.GetServerAuthoritativeTime(feature);
	}

	public static DateTime UnixTimeStampToDateTime(long timestamp)
	{
		return s_epoch.AddSeconds(timestamp);
	}

	public static DateTime ToLocalDateTime(long timestamp)
	{
		return UnixTimeStampToDateTime(timestamp).ToLocalTime();
	}

	/// <summary>
	/// The unix time at which the current local day began.
	/// </summary>
	public static long DayStartSeconds()
	{
		DateTime today = ToLocalDateTime(CurrentUnix()).Date;
		return (long)(today.ToUniversalTime() - s_epoch).TotalSeconds;
	}

	/// <summary>
	/// Writes a duration as "1d 4h 3m", largest unit first, with only the units whose letters the
	/// format holds ('d', 'h', 'm', 's'), leaving out units that are zero and stopping after
	/// granularity of them. Zero seconds give an empty string.
	/// </summary>
	public static string SecondsAsFormattedString(int seconds, int granularity = 2, string format = "dhms")
	{
		var text = new StringBuilder();
		int parts = 0;
		int remaining = Math.Max(0, seconds);
		foreach (var unit in new[] { ('d', kSecondsInDay), ('h', kSecondsInHour), ('m', kSecondsInMinute), ('s', 1) })
		{
			if (format.IndexOf(unit.Item1) < 0)
			{
				continue;
			}
			int value = remaining / unit.Item2;
			remaining -= value * unit.Item2;
			if (value > 0 && parts < granularity)
			{
				text.Append(value).Append(unit.Item1).Append(' ');
				parts++;
			}
		}
		return text.ToString().TrimEnd();
	}
}
