// Stand-in for the Valteren libraries (util, game, audio service), which are not part of this
// fragment and no registry serves: the game's data validators import their namespaces but call
// nothing in them, so they hold only the namespaces.
namespace Valteren.Util
{
	internal static class Namespace
	{
	}
}

namespace Valteren.Game
{
	internal static class Namespace
	{
	}
}

namespace Valteren.Common.Service.Audio
{
	internal static class Namespace
	{
	}
}
