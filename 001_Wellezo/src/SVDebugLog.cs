using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's diagnostic log: each line carries a message, a category and a detail, and errors are
/// marked as such. Every line goes to the console and to the log service; a sampled line reaches
/// the service only from the players in its sample: SampleRatePercent of them, or for a dynamic
/// sample the percentage its "SplunkSampleRate_&lt;sample&gt;" setting gives.
/// </summary>
public static class SVDebugLog
{
	public const int SampleRatePercent = 10;

	public enum SplunkSampleId
	{
		Default,
		CruiseShips_Errors,
		SocialGifting_Logs,
		WellezoMiSocialFacebook_SetAppId,
		WellezoMiSocialFacebook_Request_TitleBody,
		WellezoMiSocialFacebook_Request_Data,
		WellezoMiSocialFacebook_Request_IdList,
		WellezoMiSocialFacebook_HasPermission,
		WellezoMiSocialFacebook_SendRequestToFacebookFriends
	}

	public static void SplunkLog(string message, string category = "", string detail = "", bool sampled = false, SplunkSampleId sampleId = SplunkSampleId.Default)
	{
		Write(false, message, category, detail, sampled ? sampleId.ToString() : null);
	}

	public static void SplunkLogError(string message, string category = "", string detail = "", SplunkSampleId sampleId = SplunkSampleId.Default)
	{
		Write(true, message, category, detail, null);
	}

	public static void SplunkLogSampled(string message, string category = "", string detail = "", SplunkSampleId sampleId = SplunkSampleId.Default)
	{
		Write(false, message, category, detail, sampleId.ToString());
	}

	public static void SplunkLogDynamicSampled(string message, string category, string detail, SplunkSampleId sampleId)
	{
		Write(false, message, category, detail, sampleId.ToString(), SVProtoDatabase.GetSettingOrDefault("SplunkSampleRate_" + sampleId, SampleRatePercent));
	}

	/// <summary>Whether this player is in the sample: a fixed draw from the player and the sample, below the rate.</summary>
	public static bool InSample(string sample, int ratePercent)
	{
		int draw = (int)((ulong)(SVGameManager.PlayerID ^ (uint)StableHash(sample)) % 100);
		return draw < ratePercent;
	}

	private static int StableHash(string text)
	{
		int hash = 17;
		foreach (char c in text)
		{
			hash = unchecked(hash * 31 + c);
		}
		return hash & 0x7fffffff;
	}

	private static void Write(bool isError, string message, string category, string detail, string sample, int ratePercent = SampleRatePercent)
	{
		if (StatManager.Instance != null && (sample == null || InSample(sample, ratePercent)))
		{
			var entry = new Dictionary<string, string> { { "message", message }, { "category", category ?? string.Empty }, { "detail", detail ?? string.Empty } };
			if (sample != null)
			{
				entry["sample"] = sample;
			}
			StatManager.Instance.LogService.Log(isError ? "error" : "info", entry);
		}
		string line = string.Format("[{0}]{1} {2}{3}", string.IsNullOrEmpty(category) ? "Game" : category, sample == null ? "" : "[" + sample + "]", message, string.IsNullOrEmpty(detail) ? "" : " (" + detail + ")");
		if (isError)
		{
			Debug.LogError(line);
		}
		else
		{
			Debug.Log(line);
		}
	}
}
