// Stand-in for the maker's core utility library, which is not part of this fragment and no registry
// serves: the scripted actions import its namespace but call nothing in it, so it holds only the
// namespace.
namespace Legacy.Wellezo.Core.Util
{
	internal static class Namespace
	{
	}
}
