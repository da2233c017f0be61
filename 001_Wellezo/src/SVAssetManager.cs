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

	public static T Load<T>(string path) where T : UnityEngine.Object
	{
		return Resources.Load<T>(path);
	}

	public static UnityEngine.Object Load(string path, Type type)
	{
		return Resources.Load(path, type);
	}
}
