// Stand-in for the maker's Wellezo.WorldWin library, which is not part of this fragment: the cruise ship's
// files name its namespaces but call nothing in them, so it holds only the namespaces.
namespace Wellezo.WorldWin.BaseModel
{
	internal static class Namespace
	{
	}
}
