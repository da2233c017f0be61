// Stand-in for the Lib.Core library, which is not part of this fragment and no registry serves: the
// game's data validators import its namespace but call nothing in it, so it holds only the namespace.
namespace Lib.Core
{
	internal static class Namespace
	{
	}
}
