// Stand-in for the maker's Wellezo.Core.Networking library, which is not part of this fragment: the Connect4 event's
// states name its namespace but call nothing in it, so it holds only the namespace.
namespace Wellezo.Core.Networking
{
	internal static class Namespace
	{
	}
}
