// Stand-in for the maker's user data library, which is not part of this fragment and no registry
// serves: the device manager imports its namespace but calls nothing in it, so it holds only the
// namespace.
namespace Wellezo.Core.UserData
{
	internal static class Namespace
	{
	}
}
