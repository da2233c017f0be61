using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The runtime configuration the game's server hands out at start: values by key that can change
/// the game without an update. ZRuntimeLoaded is raised once they have arrived; until then, and for
/// a key the server does not set, callers get their fallback.
/// </summary>
public static class SVZRuntime
{
	private static Dictionary<string, string> s_values = new Dictionary<string, string>();

	public static event Action ZRuntimeLoaded;

	public static bool IsLoaded { get; private set; }

	/// <summary>Takes the values the server sent.</summary>
	public static void Load(IDictionary<string, string> values)
	{
		s_values = new Dictionary<string, string>(values);
		IsLoaded = true;
		ZRuntimeLoaded?.Invoke();
	}

	/// <summary>The key's value as a T; the fallback when it is not set or is not a T.</summary>
	public static T GetOrDefault<T>(string key, T fallback)
	{
		string value;
		if (key == null || !s_values.TryGetValue(key, out value))
		{
			return fallback;
		}
		try
		{
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}
		catch (Exception)
		{
			return fallback;
		}
	}
}
