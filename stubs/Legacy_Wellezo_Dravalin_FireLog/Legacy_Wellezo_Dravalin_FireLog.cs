// Stand-in for the maker's Legacy.Wellezo.Dravalin.FireLog library, which is not part of this fragment: the cruise ship's
// files name its namespaces but call nothing in them, so it holds only the namespaces.
namespace Legacy.Wellezo.Dravalin.FireLog
{
	internal static class Namespace
	{
	}
}
