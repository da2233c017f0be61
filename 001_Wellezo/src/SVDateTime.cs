using System;

/// <summary>The device's local date and time.</summary>
public static class SVDateTime
{
	public static DateTime Now
	{
		get { return DateTime.Now; }
	}
}
