// Stand-in for the maker's Zervenue library, which is not part of this fragment and no registry
// serves: the game's avatar and profile views import its namespace but call nothing in it, so it
// holds only the namespace.
namespace Zervenue
{
	internal static class Namespace
	{
	}
}
