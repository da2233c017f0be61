// Stand-in for the RSG promise library: a data validator imports its namespace but calls nothing in
// it, so it holds only the namespace.
namespace RSG
{
	internal static class Namespace
	{
	}
}
