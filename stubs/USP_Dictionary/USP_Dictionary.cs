// Stand-in for the USP_Dictionary library (a serializable dictionary for the Unity editor), which
// no registry serves: DropRate names its namespace but calls nothing in it, so it holds only the
// namespace.
namespace USP_Dictionary
{
	internal static class Namespace
	{
	}
}
