// Stand-in for the maker's Wellezo.Dravalin.JSON library, which is not part of this fragment: the
// graph service files name its namespace but call nothing in it, so it holds only the namespace.
namespace Wellezo.Dravalin.JSON
{
	internal static class Namespace
	{
	}
}
