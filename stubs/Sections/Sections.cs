// Stand-in for the maker's Sections library, which is not part of this fragment: the cruise ship's order cell names its
// namespace but calls nothing in it, so it holds only the namespace.
namespace Sections
{
	internal static class Namespace
	{
	}
}
