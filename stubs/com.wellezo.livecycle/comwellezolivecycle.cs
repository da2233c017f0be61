// Stand-in for the maker's live-cycle library (com.wellezo.livecycle), which is not part of this fragment and no registry serves: the
// game's data override code imports its namespace but calls nothing in it, so it holds only the
// namespace.
namespace com.wellezo.livecycle
{
	internal static class Namespace
	{
	}
}
