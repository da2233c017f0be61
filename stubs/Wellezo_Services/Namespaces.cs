// Stand-in for the maker's Wellezo.Services and Wellezo.Event libraries, which are not part of this fragment: the
// purchase SDK's package interface imports their namespaces but calls nothing in them, so this holds only those.
namespace Wellezo.Services
{
	internal static class Namespace
	{
	}
}

namespace Wellezo.Event
{
	internal static class Namespace
	{
	}
}
