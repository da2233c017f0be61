// Stand-in for the Unity JSON plugin's namespace, which no registry serves: the event board data
// imports it but calls nothing in it, so it holds only the namespace.
namespace Boomlagoon.JSON
{
	internal static class Namespace
	{
	}
}
