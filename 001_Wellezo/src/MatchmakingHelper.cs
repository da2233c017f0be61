/*
 * Static helpers that read ProtoMatchmaking from MatchmakingManager.GetMatchmakingSettings and
 * fall back to hard-coded values when the settings, or the field read, are missing. Buckets turns
 * the player's average mill actions per day, sessions per week and level into bucket indexes using
 * ';'-separated threshold lists. GetMatchScore weighs the player's buckets against an alliance's
 * median buckets using the values from Weights. FTUE checks or starts the quest named by
 * coOpsFTUEID. Alliance builds a localized language label.
 */
using Legacy.Wellezo.Dravalin.ZLocalization;
using System;
using System.Globalization;
using UnityEngine;

public class MatchmakingHelper : MonoBehaviour
{
	public class Recommended
	{
		public static int minimumNumberOfMembers
		{
			get
			{
				ProtoMatchmaking matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
				if (matchmakingSettings == null)
				{
					// Without settings the minimum is 1 member.
					return 1;
				}
				return matchmakingSettings.minimumNumberOfMembers;
			}
		}

		public static int maximumNumberOfMembers
		{
			get
			{
				ProtoMatchmaking matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
				if (matchmakingSettings == null)
				{
					// Without settings the limit is one less than
					// AllianceManager.MaximumMembersPerAlliance.
					return AllianceManager.MaximumMembersPerAlliance - 1;
				}
				return matchmakingSettings.maximumNumberOfMembers;
			}
		}

		public static string guildInviteStatus
		{
			get
			{
				ProtoMatchmaking matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
				if (matchmakingSettings == null || matchmakingSettings.guildInviteStatus == null)
				{
					return "OPEN";
				}
				return matchmakingSettings.guildInviteStatus;
			}
		}
	}

	public class Buckets
	{
		/// <summary>
		/// Returns the index of the first threshold that currentValue is below, counting only
		/// entries that parse as integers. Non-numeric entries are skipped and do not advance the
		/// index. For "10;20;30", 15 gives 1, 5 gives 0, and 35 gives -1, as does an empty string.
		/// </summary>
		public static int GetCurrentBucket(string bucketsString, double currentValue)
		{
			if (bucketsString.IsNullOrEmpty())
			{
				return -1;
			}
			string[] bucketLimits = bucketsString.Split(new char[]
			{
				';'
			});
			int bucketIndex = 0;
			foreach (string limitText in bucketLimits)
			{
				int limit = 0;
				if (int.TryParse(limitText, out limit))
				{
					if (currentValue < limit)
					{
						return bucketIndex;
					}
					bucketIndex++;
				}
			}
			return -1;
		}

		/// <summary>
		/// The key getters below return the configured key name, or a fixed default when the
		/// settings are missing or the key is empty.
		/// </summary>
		public static string getMADBucketKey
		{
			get
			{
				ProtoMatchmaking matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
				if (matchmakingSettings == null || matchmakingSettings.madBucketKey.IsNullOrEmpty())
				{
					return "MADBucket";
				}
				return matchmakingSettings.madBucketKey;
			}
		}

		public static string getMedianMADBucketKey
		{
			get
			{
				ProtoMatchmaking matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
				if (matchmakingSettings == null || matchmakingSettings.medianMadBucketKey.IsNullOrEmpty())
				{
					return "MedianMADBucket";
				}
				return matchmakingSettings.medianMadBucketKey;
			}
		}

		public static string getMedianLoginsBucketKey
		{
			get
			{
				ProtoMatchmaking matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
				if (matchmakingSettings == null || matchmakingSettings.medianLoginBucketKey.IsNullOrEmpty())
				{
					return "MedianLoginsBucket";
				}
				return matchmakingSettings.medianLoginBucketKey;
			}
		}

		/// <summary>
		/// The three list getters return string.Empty without settings, which makes
		/// GetCurrentBucket return -1.
		/// </summary>
		public static string GetMADBuckets()
		{
			ProtoMatchmaking matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
			if (matchmakingSettings == null)
			{
				return string.Empty;
			}
			return matchmakingSettings.MADBuckets;
		}

		public static string GetLoginsBuckets()
		{
			ProtoMatchmaking matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
			if (matchmakingSettings == null)
			{
				return string.Empty;
			}
			return matchmakingSettings.LoginsBuckets;
		}

		public static string GetLevelBuckets()
		{
			ProtoMatchmaking matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
			if (matchmakingSettings == null)
			{
				return string.Empty;
			}
			return matchmakingSettings.LevelBuckets;
		}

		public static string getLoginsBucketKey
		{
			get
			{
				ProtoMatchmaking matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
				if (matchmakingSettings == null || matchmakingSettings.loginBucketKey.IsNullOrEmpty())
				{
					return "LoginsBucket";
				}
				return matchmakingSettings.loginBucketKey;
			}
		}

		public static string getMedianLevelBucketKey
		{
			get
			{
				ProtoMatchmaking matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
				if (matchmakingSettings == null || matchmakingSettings.medianLevelBucketKey.IsNullOrEmpty())
				{
					return "MedianLevelBucket";
				}
				return matchmakingSettings.medianLevelBucketKey;
			}
		}

		public static string getLevelBucketKey
		{
			get
			{
				ProtoMatchmaking matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
				if (matchmakingSettings == null || matchmakingSettings.levelBucketKey.IsNullOrEmpty())
				{
					return "LevelBucket";
				}
				return matchmakingSettings.levelBucketKey;
			}
		}

		public static string getTimestampKey
		{
			get
			{
				ProtoMatchmaking matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
				if (matchmakingSettings == null || matchmakingSettings.timestampKey.IsNullOrEmpty())
				{
					return "LastUpdate";
				}
				return matchmakingSettings.timestampKey;
			}
		}

		/// <summary>
		/// Reads EngagementTracker.Instance without a null check, unlike StateStartup's exit step.
		/// </summary>
		public static int GetCurrentMADBucket()
		{
			return MatchmakingHelper.Buckets.GetCurrentBucket(MatchmakingHelper.Buckets.GetMADBuckets(), EngagementTracker.Instance.MillActionsPerDay.CurrentAverage);
		}

		public static int GetCurrentLoginsBucket()
		{
			return MatchmakingHelper.Buckets.GetCurrentBucket(MatchmakingHelper.Buckets.GetLoginsBuckets(), EngagementTracker.Instance.SessionsPerWeek.CurrentAverage);
		}

		public static int GetCurrentLevelBucket()
		{
			return MatchmakingHelper.Buckets.GetCurrentBucket(MatchmakingHelper.Buckets.GetLevelBuckets(), SVLevelManager.Instance.Level);
		}

		/// <summary>
		/// Sums each weight times the absolute difference between the player's bucket and the
		/// alliance median, so identical buckets score 0. With default weights 0.3, 0.5, 0.2,
		/// player buckets 2, 1, 3 and medians 1, 1, 5, the score is 0.3·1 + 0.5·0 + 0.2·2 = 0.7. A
		/// null alliance gives -1.
		/// </summary>
		public static float GetMatchScore(AllianceInfo allianceInfo)
		{
			if (allianceInfo == null)
			{
				return -1f;
			}
			return MatchmakingHelper.Weights.MADBucketWeight * Math.Abs(MatchmakingHelper.Buckets.GetCurrentMADBucket() - allianceInfo.medianMADBucket) + MatchmakingHelper.Weights.LoginsBucketWeight * Math.Abs(MatchmakingHelper.Buckets.GetCurrentLoginsBucket() - allianceInfo.medianLoginsBucket) + MatchmakingHelper.Weights.LevelBucketWeight * Math.Abs(MatchmakingHelper.Buckets.GetCurrentLevelBucket() - allianceInfo.medianLevelBucket);
		}
	}

	public class Weights
	{
		public static void SetMADBucketWeightOverride(float weight)
		{
		}

		/// <summary>
		/// An override other than -1 takes precedence. Otherwise the settings string is parsed with
		/// the invariant culture, so "0.3" reads the same on every device locale, and a malformed
		/// string throws FormatException. The same pattern holds for the logins and level weights
		/// below.
		/// </summary>
		public static float MADBucketWeight
		{
			get
			{
				if (MatchmakingHelper.Weights.MADBucketWeightOverride != -1f)
				{
					return MatchmakingHelper.Weights.MADBucketWeightOverride;
				}
				ProtoMatchmaking matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
				if (matchmakingSettings == null || matchmakingSettings.MADWeightFallback == null)
				{
					return 0.3f;
				}
				return float.Parse(matchmakingSettings.MADWeightFallback, CultureInfo.InvariantCulture);
			}
		}

		public static void SetLoginsBucketWeightOverride(float weight)
		{
		}

		public static float LoginsBucketWeight
		{
			get
			{
				if (MatchmakingHelper.Weights.LoginsBucketWeightOverride != -1f)
				{
					return MatchmakingHelper.Weights.LoginsBucketWeightOverride;
				}
				ProtoMatchmaking matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
				if (matchmakingSettings == null || matchmakingSettings.LoginsWeightFallback == null)
				{
					return 0.5f;
				}
				return float.Parse(matchmakingSettings.LoginsWeightFallback, CultureInfo.InvariantCulture);
			}
		}

		public static void SetLevelBucketWeightsOverride(float weight)
		{
		}

		public static float LevelBucketWeight
		{
			get
			{
				if (MatchmakingHelper.Weights.LevelBucketOverride != -1f)
				{
					return MatchmakingHelper.Weights.LevelBucketOverride;
				}
				ProtoMatchmaking matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
				if (matchmakingSettings == null || matchmakingSettings.CurrentLevelWeightFallback == null)
				{
					return 0.2f;
				}
				return float.Parse(matchmakingSettings.CurrentLevelWeightFallback, CultureInfo.InvariantCulture);
			}
		}

		private static float MADBucketWeightOverride = -1f;

		private static float LoginsBucketWeightOverride = -1f;

		private static float LevelBucketOverride = -1f;
	}

	public class FTUE
	{
		/// <summary>
		/// True only when the configured quest exists and its state is Complete or Active. Missing
		/// settings, a missing quest id, or an unknown quest give false.
		/// </summary>
		public static bool isInProgressOrComplete()
		{
			ProtoMatchmaking matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
			if (matchmakingSettings == null || matchmakingSettings.coOpsFTUEID == null)
			{
				return false;
			}
			ProtoQuest quest = SVQuestManager.Instance.GetQuest(matchmakingSettings.coOpsFTUEID);
			if (quest == null || SVQuestManager.Instance == null)
			{
				return false;
			}
			ProtoQuestState state = SVQuestManager.Instance.GetState(matchmakingSettings.coOpsFTUEID);
			return state == ProtoQuestState.Complete || state == ProtoQuestState.Active;
		}

		public static void Start()
		{
			ProtoMatchmaking matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
			if (matchmakingSettings == null || matchmakingSettings.coOpsFTUEID == null)
			{
				return;
			}
			ProtoQuest quest = SVQuestManager.Instance.GetQuest(matchmakingSettings.coOpsFTUEID);
			if (quest == null || SVQuestManager.Instance == null)
			{
				return;
			}
			// The quest is started with false as the second argument.
			SVQuestManager.Instance.StartQuest(quest, false);
		}
	}

	public class Alliance
	{
		public static string LanguageButtonString(string language)
		{
			// Joins the localized "Alliance_Language" text from the "Dialogs" table and the given
			// language with one space.
			return ZLoc.T2("Dialogs", "Alliance_Language", new object[0]) + " " + language;
		}
	}
}
