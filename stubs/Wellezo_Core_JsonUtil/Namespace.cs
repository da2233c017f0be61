// Stand-in for the maker's Wellezo.Core.JsonUtil library, which is not part of this fragment: the purchase SDK's
// files import its namespace but call nothing in it, so it holds only the namespace.
namespace Wellezo.Core.JsonUtil
{
	internal static class Namespace
	{
	}
}
