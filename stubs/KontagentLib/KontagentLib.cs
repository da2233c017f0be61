// Stand-in for the KontagentLib analytics library, which is not part of this fragment: the cruise
// ship's final stat cell names its namespace but calls nothing in it, so it holds only the namespace.
namespace KontagentLib
{
	internal static class Namespace
	{
	}
}
