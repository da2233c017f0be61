// Stand-in for the maker's Wellezo.MelnoTo library, which is not part of this fragment: the reward
// cell view model imports its namespace but calls nothing in it, so it holds only the namespace.
namespace Wellezo.MelnoTo
{
	internal static class Namespace
	{
	}
}
