// Stand-in for the maker's Legacy.Wellezo.Dravalin.Resources library, which is not part of this
// fragment and no registry serves: the conversation manager imports its namespace but calls
// nothing in it, so it holds only the namespace.
namespace Legacy.Wellezo.Dravalin.Resources
{
	internal static class Namespace
	{
	}
}
