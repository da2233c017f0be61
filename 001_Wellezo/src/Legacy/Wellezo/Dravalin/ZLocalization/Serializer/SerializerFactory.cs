/*
 * Gives ConfigureLocalization the JSON reader it uses to parse catalog text.
 */
namespace Legacy.Wellezo.Dravalin.ZLocalization.Serializer
{
	public static class SerializerFactory
	{
		public static IStringPackageSerializer NewSerializer()
		{
			return new JsonStringPackageSerializer();
		}
	}
}
