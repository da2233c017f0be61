// Stand-in for the maker's Wellezo.Dravalin.Debug library, which is not part of this fragment: the
// graph service files name its namespace but call nothing in it, so it holds only the namespace.
namespace Wellezo.Dravalin.Debug
{
	internal static class Namespace
	{
	}
}
