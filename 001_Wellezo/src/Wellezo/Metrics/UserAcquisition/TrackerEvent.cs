namespace Wellezo.Metrics.UserAcquisition
{
	/// <summary>
	/// Positive values are the base tracker events; the negative block starts at -1000 and counts
	/// up.
	/// </summary>
	public enum TrackerEvent
	{
		AppOpen				= 1,
		Registration		= 2,
		FTUEComplete		= 3,
		GameUpdated			= 4,
		Purchase			= 5,
		PurchaseFailed		= 6,
		PurchaseUnknown		= 7,
		PurchaseNotVerified = 8,
		AdjustDeviceTracking = 9,

		// This will fire the GP achievement 'Tutorial Complete'
		TutorialComplete = -1000,	
		
		// Level-up event
		LeveledUp = -999,
		
		// This will fire the GP achievement 'Level 5 Complete'
		Level5Complete = -998,

		// This will fire the GP achievement 'Level 10 Complete'
		Level10Complete = -997,

		/// <summary>
		/// Next value after Level10Complete in the negative block; a new negative event would take
		/// -995.
		/// </summary>
		PurchasePassed = -996,
	}
}
