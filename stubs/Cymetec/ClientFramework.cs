// Stand-in for the Cymetec client framework: some view models import its namespaces but call
// nothing in them, so it holds only the namespaces.
namespace Com.Cymetec.ClientFramework
{
	internal static class Namespace
	{
	}
}

namespace Com.Cymetec.ClientFramework.UI
{
	internal static class Namespace
	{
	}
}
