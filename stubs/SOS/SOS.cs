// Stand-in for the SOS library (SOS), which is not part of this fragment and no registry serves: the
// game's data override code imports its namespace but calls nothing in it, so it holds only the
// namespace.
namespace SOS
{
	internal static class Namespace
	{
	}
}
