// Stand-in for the CYVELIA audio library: the value parsers import its namespace but call nothing
// in it, so it holds only the namespace.
namespace CYVELIA.Audio
{
	internal static class Namespace
	{
	}
}
