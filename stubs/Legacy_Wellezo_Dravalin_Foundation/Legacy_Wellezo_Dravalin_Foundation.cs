// Stand-in for the maker's Legacy.Wellezo.Dravalin.Foundation library, which is not part of this fragment and no registry
// serves: the co-op player values manager imports its namespace but calls nothing in it, so it
// holds only the namespace.
namespace Legacy.Wellezo.Dravalin.Foundation
{
	internal static class Namespace
	{
	}
}
