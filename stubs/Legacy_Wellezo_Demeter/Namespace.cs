// Stand-in for the maker's Legacy.Wellezo.Demeter library, which is not part of this fragment: the starter pack's
// time badge imports its namespace but calls nothing in it, so it holds only the namespace.
namespace Legacy.Wellezo.Demeter
{
	internal static class Namespace
	{
	}
}
