// Stand-in for the maker's Legacy.Wellezo.Vendor library, which is not part of this fragment: the
// cruise ship's reward dialogs name its namespace but call nothing in it, so it holds only the namespace.
namespace Legacy.Wellezo.Vendor
{
	internal static class Namespace
	{
	}
}
