// Stand-in for the maker's Wellezo.Program library, which is not part of this fragment: the land expansion
// sale's reward cell names its namespace but calls nothing in it, so it holds only the namespace.
namespace Wellezo.Program
{
	internal static class Namespace
	{
	}
}
