// Stand-in for the Pathfinding library (a Unity path-finding asset), which no registry serves: the
// visitor reward cell names its namespace but calls nothing in it, so it holds only the namespace.
namespace Pathfinding
{
	internal static class Namespace
	{
	}
}
