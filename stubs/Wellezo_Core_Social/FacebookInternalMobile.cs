// Stand-in for the maker's mobile Facebook bridge library, which is not part of this fragment and no
// registry serves: the device manager imports its namespace but calls nothing in it, so it holds
// only the namespace.
namespace Wellezo.Core.Social.FacebookInternal.Mobile
{
	internal static class Namespace
	{
	}
}
