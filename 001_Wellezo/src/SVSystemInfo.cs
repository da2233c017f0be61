using UnityEngine;

/// <summary>Facts about the device the game runs on.</summary>
public static class SVSystemInfo
{
	public static string deviceUniqueIdentifier
	{
		get { return SystemInfo.deviceUniqueIdentifier; }
	}
}
