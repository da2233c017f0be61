using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Legacy.Wellezo.Dravalin.ZMiniJSON;
using UnityEngine;

namespace Legacy.Wellezo.Dravalin
{
	/// <summary>
	/// The SDK's values kept on the device (tokens, ids), by key, in a file in the game's save
	/// folder; changes reach the file on Save.
	/// </summary>
	public static class Preferences
	{
		private const string FileName = "preferences";

		private static Dictionary<string, object> s_values;
		private static string s_path;

		/// <summary>The values of the file in the save folder, read again when the folder changes.</summary>
		private static Dictionary<string, object> Values
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, FileName);
				if (path != s_path)
				{
					s_path = path;
					s_values = (File.Exists(path) ? Json.Deserialize(File.ReadAllText(path)) : null) as Dictionary<string, object> ?? new Dictionary<string, object>();
				}
				return s_values;
			}
		}

		public static string GetString(string key, string defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) ? value as string : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) ? System.Convert.ToInt32(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
		}

		public static void Save()
		{
			Dictionary<string, object> values = Values;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(s_path, Json.Serialize(values));
		}
	}
}
