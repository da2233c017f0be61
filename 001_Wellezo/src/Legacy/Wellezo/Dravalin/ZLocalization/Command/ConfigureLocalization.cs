namespace Legacy.Wellezo.Dravalin.ZLocalization.Command
{
	/// <summary>Makes a locale's texts the ones ZLoc looks up.</summary>
	public class ConfigureLocalization
	{
		public void Execute(string locale, StringPackage package)
		{
			ZLoc.instance = new Localizer(locale, package);
		}

		/// <summary>Reads the catalog text first; a catalog that can't be read configures no texts.</summary>
		public void Execute(string locale, string catalog)
		{
			Execute(locale, Serializer.SerializerFactory.NewSerializer().Deserialize(catalog));
		}
	}
}
