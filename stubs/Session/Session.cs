// Stand-in for the Session library, which is not part of this fragment and no registry serves: the
// game's workshop and land data classes import its namespace but call nothing in it, so it holds
// only the namespace.
namespace Session
{
	internal static class Namespace
	{
	}
}
