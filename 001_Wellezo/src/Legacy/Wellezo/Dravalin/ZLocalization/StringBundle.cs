using System.Collections.Generic;

namespace Legacy.Wellezo.Dravalin.ZLocalization
{
	/// <summary>
	/// One package's texts by key: the plain text, the plural forms ("one", "other") picked by a
	/// count, the texts of a key's cases, and a key's default attributes (such as its grammatical
	/// gender).
	/// </summary>
	public class StringBundle
	{
		public Dictionary<string, string> strings = new Dictionary<string, string>();
		public Dictionary<string, Dictionary<string, string>> variations = new Dictionary<string, Dictionary<string, string>>();
		public Dictionary<string, string> defaultAttributes = new Dictionary<string, string>();
		public Dictionary<string, Dictionary<string, string>> cases = new Dictionary<string, Dictionary<string, string>>();
	}
}
