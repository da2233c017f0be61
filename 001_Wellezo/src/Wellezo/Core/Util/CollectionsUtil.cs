using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Wellezo.Core.Util
{
	/// <summary>
	/// Typed reads from the string-keyed dictionaries that parsed JSON gives; a missing key or a
	/// value of the wrong type gives the default.
	/// </summary>
	public static class CollectionsUtil
	{
		public static object GetObject(Dictionary<string, object> dict, string key)
		{
			object value;
			return dict != null && dict.TryGetValue(key, out value) ? value : null;
		}

		public static string GetString(Dictionary<string, object> dict, string key)
		{
			return GetObject(dict, key) as string;
		}

		public static int GetInt(Dictionary<string, object> dict, string key, int defaultValue)
		{
			object value = GetObject(dict, key);
			return value is IConvertible && !(value is string) ? Convert.ToInt32(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static decimal GetDecimal(Dictionary<string, object> dict, string key, decimal defaultValue)
		{
			object value = GetObject(dict, key);
			return value is IConvertible && !(value is string) ? Convert.ToDecimal(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		/// <summary>The entries of type T of the list under the key; null when there is no list.</summary>
		public static List<T> GetList<T>(Dictionary<string, object> dict, string key)
		{
			var list = GetObject(dict, key) as IEnumerable;
			if (list == null || list is string)
			{
				return null;
			}
			var result = new List<T>();
			foreach (object item in list)
			{
				if (item is T)
				{
					result.Add((T)item);
				}
			}
			return result;
		}

		/// <summary>The dictionary under the key, or an empty one.</summary>
		public static Dictionary<string, object> GetDictionaryOrDefault(Dictionary<string, object> dict, string key)
		{
			return GetObject(dict, key) as Dictionary<string, object> ?? new Dictionary<string, object>();
		}

		/// <summary>Calls the action for each entry whose value converts to T, skipping the others.</summary>
		public static void SafeForEach<T>(Dictionary<string, object> dict, Action<string, T> action)
		{
			foreach (KeyValuePair<string, object> entry in dict)
			{
				try
				{
					action(entry.Key, (T)Convert.ChangeType(entry.Value, typeof(T), CultureInfo.InvariantCulture));
				}
				catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
				{
				}
			}
		}

		public static string GetCollectionAsString(IEnumerable collection)
		{
			return PrintUtil.CollectionToString(collection);
		}
	}
}
