// Stand-in for the behaviour-tree plugin's task namespace, which no registry serves: two boost
// modifiers import it but call nothing in it, so it holds only the namespace.
namespace BehaviorDesigner.Runtime.Tasks
{
	internal static class Namespace
	{
	}
}
