// Stand-in for the older namespaces of the maker's purchase SDK (Wellezo.Iap, Wellezo.Payments.Iap), which are not
// part of this fragment: the SDK's files import them but call nothing in them, so this holds only the namespaces.
namespace Wellezo.Iap
{
	internal static class Namespace
	{
	}
}

namespace Wellezo.Payments.Iap
{
	internal static class Namespace
	{
	}
}
