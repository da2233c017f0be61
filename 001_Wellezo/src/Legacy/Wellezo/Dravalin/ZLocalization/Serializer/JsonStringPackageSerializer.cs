using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin.ZMiniJSON;

namespace Legacy.Wellezo.Dravalin.ZLocalization.Serializer
{
	/// <summary>
	/// Reads a JSON catalog: an object of bundles by name, each an object with the sections
	/// "strings" (key to text), "variations" and "cases" (key to an object of form name to text)
	/// and "defaultAttributes" (key to text); every section may be left out.
	/// </summary>
	public class JsonStringPackageSerializer : IStringPackageSerializer
	{
		public StringPackage Deserialize(string catalog)
		{
			var bundles = Json.Deserialize(catalog) as Dictionary<string, object>;
			if (bundles == null)
			{
				return null;
			}
			var package = new StringPackage();
			foreach (KeyValuePair<string, object> entry in bundles)
			{
				var sections = entry.Value as Dictionary<string, object> ?? new Dictionary<string, object>();
				var bundle = new StringBundle();
				bundle.strings = Texts(sections, "strings");
				bundle.defaultAttributes = Texts(sections, "defaultAttributes");
				bundle.variations = Forms(sections, "variations");
				bundle.cases = Forms(sections, "cases");
				package.bundles[entry.Key] = bundle;
			}
			return package;
		}

		private static Dictionary<string, string> Texts(Dictionary<string, object> sections, string name)
		{
			object section;
			sections.TryGetValue(name, out section);
			return (section as Dictionary<string, object> ?? new Dictionary<string, object>()).ToDictionary(e => e.Key, e => e.Value as string);
		}

		private static Dictionary<string, Dictionary<string, string>> Forms(Dictionary<string, object> sections, string name)
		{
			object section;
			sections.TryGetValue(name, out section);
			return (section as Dictionary<string, object> ?? new Dictionary<string, object>()).ToDictionary(e => e.Key, e => (e.Value as Dictionary<string, object> ?? new Dictionary<string, object>()).ToDictionary(f => f.Key, f => f.Value as string));
		}
	}
}
