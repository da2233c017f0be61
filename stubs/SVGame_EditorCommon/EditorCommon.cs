// Stand-in for the game's editor tools library, which is not part of this fragment and no registry
// serves: the leaderboard event's info tab imports its namespace but calls nothing in it, so it
// holds only the namespace.
namespace SVGame.EditorCommon
{
	internal static class Namespace
	{
	}
}
