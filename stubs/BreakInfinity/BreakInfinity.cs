// Stand-in for the BreakInfinity big-number library: the value parsers import its namespace but
// call nothing in it, so it holds only the namespace.
namespace BreakInfinity
{
	internal static class Namespace
	{
	}
}
