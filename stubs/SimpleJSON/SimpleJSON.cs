// Stand-in for the SimpleJSON parser: a sale component imports its namespace but calls nothing in
// it, so it holds only the namespace.
namespace SimpleJSON
{
	internal static class Namespace
	{
	}
}
