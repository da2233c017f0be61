// Stand-in for the Loot library, which is not part of this fragment: the doober reward interface
// names its namespace but calls nothing in it, so it holds only the namespace.
namespace Loot
{
	internal static class Namespace
	{
	}
}
