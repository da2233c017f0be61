using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Legacy.Wellezo.Dravalin.ZLocalization
{
	/// <summary>
	/// The texts of the configured locale. A text's "{name}" tokens are filled from the replacements
	/// by name; a token with no replacement stays as it is. A key that is missing gives "[key]".
	/// </summary>
	public class Localizer
	{
		private readonly StringPackage _package;

		public Localizer(string locale, StringPackage package)
		{
			Locale = locale;
			_package = package ?? new StringPackage();
		}

		public string Locale { get; private set; }

		public bool Exists(string pkg, string key)
		{
			StringBundle bundle;
			return key != null && _package.bundles.TryGetValue(pkg, out bundle) && (bundle.strings.ContainsKey(key) || bundle.variations.ContainsKey(key));
		}

		public string T(string pkg, string key, IDictionary<string, object> replacements = null)
		{
			return Lookup(pkg, key, string.Empty, 1, replacements);
		}

		/// <summary>
		/// The text of the key: the case named by attribute when it has one, else the plural form
		/// for the count when it has forms, else its plain text; with its tokens filled.
		/// </summary>
		public string Lookup(string pkg, string key, string attribute, int count, IDictionary<string, object> replacements)
		{
			StringBundle bundle;
			if (key == null || !_package.bundles.TryGetValue(pkg, out bundle))
			{
				return "[" + key + "]";
			}
			string text;
			Dictionary<string, string> forms;
			if (!string.IsNullOrEmpty(attribute) && bundle.cases.TryGetValue(key, out forms) && forms.TryGetValue(attribute, out text))
			{
				return Fill(text, replacements);
			}
			if (bundle.variations.TryGetValue(key, out forms) && (forms.TryGetValue(count == 1 ? "one" : "other", out text) || forms.TryGetValue("other", out text)))
			{
				return Fill(text, replacements);
			}
			return bundle.strings.TryGetValue(key, out text) ? Fill(text, replacements) : "[" + key + "]";
		}

		private static string Fill(string text, IDictionary<string, object> replacements)
		{
			if (replacements == null || replacements.Count == 0 || text.IndexOf('{') < 0)
			{
				return text;
			}
			var filled = new StringBuilder(text.Length);
			int pos = 0;
			while (pos < text.Length)
			{
				int open = text.IndexOf('{', pos);
				int close = open < 0 ? -1 : text.IndexOf('}', open + 1);
				if (close < 0)
				{
					filled.Append(text, pos, text.Length - pos);
					break;
				}
				filled.Append(text, pos, open - pos);
				string name = text.Substring(open + 1, close - open - 1);
				object value;
				if (replacements.TryGetValue(name, out value))
				{
					filled.Append(value is ILocalizerToken token ? token.Localize() : Convert.ToString(value, CultureInfo.InvariantCulture));
				}
				else
				{
					filled.Append(text, open, close - open + 1);
				}
				pos = close + 1;
			}
			return filled.ToString();
		}
	}
}
