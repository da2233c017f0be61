// Stand-in for the PlatformUnityIL platform library: the event data classes import its namespace
// but call nothing in it, so it holds only the namespace.
namespace PlatformUnityIL
{
	internal static class Namespace
	{
	}
}
