using System;

/// <summary>The price in the hard currency of finishing a wait at once.</summary>
public static class SVFastFinish
{
	/// <summary>
	/// One hard currency for each started span of the "FastFinishSecondsPerGem" setting's seconds
	/// left (60 without it); nothing once the wait is over, or in a tutorial.
	/// </summary>
	public static int GetFastFinishCost(int secondsLeft, bool tutorial)
	{
		if (tutorial || secondsLeft <= 0)
		{
			return 0;
		}
		int secondsPerGem = Math.Max(1, SVProtoDatabase.GetSettingOrDefault("FastFinishSecondsPerGem", 60));
		return (secondsLeft + secondsPerGem - 1) / secondsPerGem;
	}
}
