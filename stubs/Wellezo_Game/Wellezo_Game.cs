// Stand-in for the maker's Wellezo.Game library, which is not part of this fragment: the cruise ship's
// files name its namespaces but call nothing in them, so it holds only the namespaces.
namespace Wellezo.Game.SocialVillage
{
	internal static class Namespace
	{
	}
}
