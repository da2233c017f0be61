namespace Legacy.Wellezo.Dravalin.ZLocalization.Serializer
{
	/// <summary>Reads a catalog's text into a StringPackage; null when it can't.</summary>
	public interface IStringPackageSerializer
	{
		StringPackage Deserialize(string catalog);
	}
}
