// Stand-in for the maker's Wellezo.Dravalin.LitJson library, which is not part of this fragment: the
// cruise ship's board view names its namespace but calls nothing in it, so it holds only the namespace.
namespace Wellezo.Dravalin.LitJson
{
	internal static class Namespace
	{
	}
}
