// Stand-in for the maker's Wellezo.Core.Logging library, which is not part of this fragment: the game's service
// files import its namespace but call nothing in it, so it holds only the namespace.
namespace Wellezo.Core.Logging
{
	internal static class Namespace
	{
	}
}
