using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the game's assets by path from the assets that ship with the game. Locale files
/// downloaded after install would be listed in DownloadedLocalePaths; this build downloads none.
/// </summary>
public static class SVAssetManager
{
	public static readonly List<string> DownloadedLocalePaths = new List<string>();

	/// <summary>The asset bundle variant the cruise ship's theme uses; empty when none.</summary>
	public static string CruiseShipVariant { get; private set; } = string.Empty;

	/// <summary>Sets the cruise ship's bundle variant; true when a variant is set.</summary>
	public static bool SetCruiseShipVariant(string variant)
	{
		CruiseShipVariant = variant ?? string.Empty;
		return CruiseShipVariant.Length > 0;
	}

	public static T Load<T>(string path) where T : UnityEngine.Object
	{
		return Resources.Load<T>(path);
	}

	public static UnityEngine.Object Load(string path, Type type)
	{
		return Resources.Load(path, type);
	}
}
