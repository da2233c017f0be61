// Stand-in for the ProtoBufExtension library: the in-app purchase data class imports its namespace
// but calls nothing in it, so it holds only the namespace.
namespace ProtoBufExtension
{
	internal static class Namespace
	{
	}
}
