// Stand-in for the maker's com.wellezo.tungsten.thialfi library, which is not part of this fragment and no registry
// serves: the co-op player values manager imports its namespace but calls nothing in it, so it
// holds only the namespace.
namespace com.wellezo.tungsten.thialfi.Architecture
{
	internal static class Namespace
	{
	}
}
