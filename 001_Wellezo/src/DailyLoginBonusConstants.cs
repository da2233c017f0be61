/// <summary>
/// Groups the string keys and numbers used by the daily login bonus feature into nested static
/// classes by use: saved blob keys, series and view-model property names, notification ids and
/// message keys, and experiment, animation and proto names. The PROPERTIES strings are property
/// names given as text, so they must match the properties exactly; for example DLB_GAMEBOARD_PROP
/// holds "Enabled" and "Active", the names DailyLoginBonusGameboardProp raises through
/// NotifyPropertyChanged.
/// </summary>
internal class DailyLoginBonusConstants
{
	public static class MISC
	{
		/// <summary>
		/// 24 × 60 × 60 = 86400 seconds.
		/// </summary>
		internal const int SECONDS_IN_DAY = 86400;

		internal const int DEFAULT_UNLOCK_DAY = 18;

		internal const string DAILY_LOGIN_BONUS = "DailyLoginBonus";

		internal const int MOTD_REPOP_DAYS_LEFT = 6;
	}

	public static class ANIMATION
	{
		internal const string PROGRESS_FEEDBACK = "ProgressFeedback";
	}

	public static class BLOB_KEYS
	{
		internal const string ACTIVE_SERIES = "activeSeries";

		internal const string PREVIOUS_SERIES = "previousSeries";

		internal const string PREVIOUS_REWARD_UNLOCK_DAY = "previousRewardUnlockDay";

		internal const string PREVIOUS_ENGAGEMENT = "previousEngagement";

		internal const string CURRENT_REWARD_UNLOCK_DAY = "currentRewardUnlockDay";

		internal const string DLB_START_LEVEL = "dlbStartLevel";

		internal const string DLB_MULTIPLIERS = "multipliers";
	}

	public static class EXPERIMENTS
	{
		internal const string TT_DLB_MASTER = "tt_dlb_master";
	}

	public static class NOTIFICATION
	{
		internal const string KEY = "DailyLoginBonus_LocalNotif";

		internal const string CATEGORY = "daily_login_bonus";

		internal const string DAY_7_MSG = "DLB_Notif_Day_7";

		internal const string DAY_14_MSG = "DLB_Notif_Day_14";

		internal const string DAY_21_MSG = "DLB_Notif_Day_21";
	}

	public static class PROPERTIES
	{
		public static class DLB_DATE_VIEWMODEL
		{
			internal const string REWARD_STATE = "rewardState";
		}

		public static class DLB_GAMEBOARD_PROP
		{
			/// <summary>
			/// Must match the Enabled property name in DailyLoginBonusGameboardProp.
			/// </summary>
			internal const string ENABLED = "Enabled";

			/// <summary>
			/// Must match the Active property name in DailyLoginBonusGameboardProp.
			/// </summary>
			internal const string ACTIVE = "Active";
		}

		public static class DLB_SERIES
		{
			internal const string DATE_IDS_REWARDED = "dateIdsRewarded";

			internal const string COLLECTED_FINAL_REWARD = "collectedFinalReward";

			internal const string LAST_REWARDED_DATE = "lastRewardedDate";

			internal const string LAST_REWARD_TIME_STAMP = "lastRewardTimestamp";

			internal const string SERIES_START_TIME_STAMP = "seriesStartTimeStamp";

			internal const string DLB_MOTD_SEEN = "motdSeen";
		}

		public static class DLB_SERIES_VIEWMODEL
		{
			internal const string DAYS_LEFT_TO_REWARD_UNLOCK = "daysLeftToRewardUnlock";

			internal const string TIME_LEFT_FOR_NEXT_REWARD = "timeLeftForNextReward";

			internal const string TIME_LEFT_FOR_FEATURE_END = "timeLeftForFeatureEnd";

			internal const string CAN_GET_FINAL_REWARD = "canGetFinalReward";
		}
	}

	public static class PROTO
	{
		internal const string DLB_REWARD_MULTIPLIER = "DailyLoginReward_Multiplier";
	}
}
