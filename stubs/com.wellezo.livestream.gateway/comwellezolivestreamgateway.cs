// Stand-in for the maker's live-stream gateway library (com.wellezo.livestream.gateway), which is
// not part of this fragment and no registry serves: the game's avatar card imports its namespace
// but calls nothing in it, so it holds only the namespace.
namespace com.wellezo.livestream.gateway
{
	internal static class Namespace
	{
	}
}
