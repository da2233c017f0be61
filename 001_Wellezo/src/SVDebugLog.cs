using UnityEngine;

/// <summary>
/// The game's diagnostic log: each line carries a message, a category and a detail, and errors are
/// marked as such. Sampled lines name the sample they belong to.
/// </summary>
public static class SVDebugLog
{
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

	public static void SplunkLogError(string message, string category = "", string detail = "")
	{
		Write(true, message, category, detail, null);
	}

	public static void SplunkLogSampled(string message, string category = "", string detail = "", SplunkSampleId sampleId = SplunkSampleId.Default)
	{
		Write(false, message, category, detail, sampleId.ToString());
	}

	public static void SplunkLogDynamicSampled(string message, string category, string detail, SplunkSampleId sampleId)
	{
		Write(false, message, category, detail, sampleId.ToString());
	}

	private static void Write(bool isError, string message, string category, string detail, string sample)
	{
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
