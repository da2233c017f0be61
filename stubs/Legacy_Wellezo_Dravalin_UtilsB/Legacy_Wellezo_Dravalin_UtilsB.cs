// Stand-in for the maker's Legacy.Wellezo.Dravalin.UtilsB library, which is not part of this fragment: the cruise ship's
// files name its namespaces but call nothing in them, so it holds only the namespaces.
namespace Legacy.Wellezo.Dravalin.UtilsB
{
	internal static class Namespace
	{
	}
}
namespace Legacy.Wellezo.Dravalin.UtilsB.Webplayer
{
	internal static class Namespace
	{
	}
}
