// The game's loot namespace: the reward interfaces that the dooberable reward imports from it are
// global here, so the namespace holds nothing else.
namespace Loot
{
	internal static class LootNamespace
	{
	}
}
