// Stand-in for the maker's Windows Store app UI library, which is not part of this fragment and no
// registry serves: the leaderboard event's pre-marketing card imports its namespace but calls
// nothing in it, so it holds only the namespace.
namespace Wellezo.WSA.UI
{
	internal static class Namespace
	{
	}
}
