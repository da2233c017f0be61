// Stand-in for the maker's Legacy.Wellezo.Runtime.Serialization library, which is not part of this
// fragment and no registry serves: the club chat tile imports its namespace but calls nothing in
// it, so it holds only the namespace.
namespace Legacy.Wellezo.Runtime.Serialization
{
	internal static class Namespace
	{
	}
}
