// Stand-in for the maker's FeatureFramework library, which is not part of this fragment: the cruise
// ship's board view names its namespace but calls nothing in it, so it holds only the namespace.
namespace FeatureFramework
{
	internal static class Namespace
	{
	}
}
