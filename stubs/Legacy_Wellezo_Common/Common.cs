// Stand-in for the maker's common library, which is not part of this fragment and no registry
// serves: the animal XP boost imports its namespace but calls nothing in it, so it holds only the
// namespace.
namespace Legacy.Wellezo.Common
{
	internal static class Namespace
	{
	}
}
