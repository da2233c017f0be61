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

	/// <summary>An asset bundle the game has loaded: its category and name.</summary>
	public class LoadedBundle
	{
		public string Category;
		public string Name;
	}

	private static readonly List<LoadedBundle> s_loadedBundles = new List<LoadedBundle>();

	/// <summary>Sets the cruise ship's bundle variant, loading its theme bundle; true when a variant is set.</summary>
	public static bool SetCruiseShipVariant(string variant)
	{
		CruiseShipVariant = variant ?? string.Empty;
		if (CruiseShipVariant.Length > 0 && FindLoadedBundle(CruiseThemeBundles, CruiseShipVariant) == null)
		{
			s_loadedBundles.Add(new LoadedBundle { Category = CruiseThemeBundles, Name = CruiseShipVariant });
		}
		return CruiseShipVariant.Length > 0;
	}

	public const string CruiseThemeBundles = "cruisethemes";

	/// <summary>The loaded bundle of the category and name, or null when it is not loaded.</summary>
	public static LoadedBundle FindLoadedBundle(string category, string name)
	{
		return s_loadedBundles.Find(b => b.Category == category && b.Name == name);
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
