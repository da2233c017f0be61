namespace Legacy.Wellezo.Dravalin.ZLocalization
{
	/// <summary>
	/// The token ZLoc.TK makes: a key of a package, a case (empty for the plain text) and the count
	/// that picks its plural form.
	/// </summary>
	public class LocalizerToken : ILocalizerToken
	{
		private readonly string _package;
		private readonly string _key;
		private readonly string _attribute;
		private readonly int _count;

		public LocalizerToken(string package, string key, string attribute, int count)
		{
			_package = package;
			_key = key;
			_attribute = attribute;
			_count = count;
		}

		public string Localize()
		{
			return ZLoc.instance == null ? "[" + _key + "]" : ZLoc.instance.Lookup(_package, ZLoc.CustomKey(_package, _key), _attribute, _count, null);
		}

		public override string ToString()
		{
			return Localize();
		}
	}
}
