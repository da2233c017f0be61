// Stand-in for the Photon protocol library (ExitGames.Client.Proto2), which is not part of this fragment and no registry serves: the
// game's data override code imports its namespace but calls nothing in it, so it holds only the
// namespace.
namespace ExitGames.Client.Proto2
{
	internal static class Namespace
	{
	}
}
