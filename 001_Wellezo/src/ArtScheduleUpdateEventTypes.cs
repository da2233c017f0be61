	/// <summary>
	/// Six art schedule update sources, numbered 0 to 5 with Default first.
	/// </summary>
	public enum ArtScheduleUpdateEventTypes
	{
		Default,
		EventV2,
		TwiceIsNice,
		Boost,
		IAP,
		MOTD
	}
