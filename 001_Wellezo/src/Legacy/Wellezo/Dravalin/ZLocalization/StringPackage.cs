using System.Collections.Generic;

namespace Legacy.Wellezo.Dravalin.ZLocalization
{
	/// <summary>A locale's texts, in bundles by package name ("Dialogs", "Item", …).</summary>
	public class StringPackage
	{
		public Dictionary<string, StringBundle> bundles = new Dictionary<string, StringBundle>();
	}
}
