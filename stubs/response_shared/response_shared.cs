// Stand-in for the response_shared library, which is not part of this fragment and no registry serves: the
// game's data validators import its namespace but call nothing in it, so it holds only the namespace.
namespace response_shared
{
	internal static class Namespace
	{
	}
}
