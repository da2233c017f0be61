// Stand-in for a namespace of the maker's client library, which is not part of this fragment and no
// registry serves: the order cells import it but call nothing in it, so it holds only the namespace.
namespace Wellezo.Dravalin.UI.Binding
{
	internal static class Namespace
	{
	}
}
