// Stand-in for the maker's Legacy.Wellezo.Dravalin.EntityModel library, which is not part of this fragment: the visitor slot cell names its
// namespace but calls nothing in it, so it holds only the namespace.
namespace Legacy.Wellezo.Dravalin.EntityModel
{
	internal static class Namespace
	{
	}
}
