namespace Game.Waterfall
{
	/// <summary>The units the LTA's progress is counted in.</summary>
	public static class WaterfallLTAProgress
	{
		/// <summary>Boost and milestone durations are kept in seconds and shown in days.</summary>
		public const int SECONDS_PER_DAY = SVTime.kSecondsInDay;
	}
}
