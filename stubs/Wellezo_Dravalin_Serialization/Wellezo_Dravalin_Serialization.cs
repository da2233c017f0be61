// Stand-in for the maker's Wellezo.Dravalin.Serialization library, which is not part of this fragment and no registry serves: the club
// views import its namespace but call nothing in it, so it holds only the namespace.
namespace Wellezo.Dravalin.Serialization
{
	internal static class Namespace
	{
	}
}
