using System;
using System.Collections.Generic;

namespace Legacy.Wellezo.Dravalin.ZLocalization
{
	/// <summary>
	/// Looks texts up in the configured locale (null until a locale is configured). Before a key is
	/// looked up, GetCustomKey may swap it for another.
	/// </summary>
	public static class ZLoc
	{
		public delegate string CustomKeyHandler(string pkg, string key);

		public static Localizer instance;

		public static event CustomKeyHandler GetCustomKey;

		internal static string CustomKey(string pkg, string key)
		{
			return GetCustomKey == null ? key : GetCustomKey(pkg, key) ?? key;
		}

		public static bool Exists(string pkg, string key)
		{
			return instance != null && instance.Exists(pkg, key);
		}

		public static string T(string pkg, string key, Dictionary<string, object> replacements = null)
		{
			return instance == null ? "[" + key + "]" : instance.T(pkg, CustomKey(pkg, key), replacements);
		}

		/// <summary>The text with its tokens filled from name, value pairs.</summary>
		public static string T2(string pkg, string key, params object[] args)
		{
			var replacements = new Dictionary<string, object>();
			for (int i = 0; args != null && i + 1 < args.Length; i += 2)
			{
				replacements[Convert.ToString(args[i])] = args[i + 1];
			}
			return T(pkg, key, replacements);
		}

		/// <summary>A token of the key, in the case named by attribute (empty for none), for count things.</summary>
		public static ILocalizerToken TK(string pkg, string key, string attribute = "", int count = 1)
		{
			return new LocalizerToken(pkg, key, attribute, count);
		}
	}
}
