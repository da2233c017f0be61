// Stand-in for the maker's Legacy.Wellezo.Dravalin.ProtoData (the game data schema) library, which is not part of this fragment: the cruise ship's
// files name its namespaces but call nothing in them, so it holds only the namespaces.
namespace Legacy.Wellezo.Dravalin.ProtoData
{
	internal static class Namespace
	{
	}
}
namespace Legacy.Wellezo.Dravalin.ProtoData.Schema.CruiseShip
{
	internal static class Namespace
	{
	}
}
namespace Legacy.Wellezo.Dravalin.ProtoData.Schema.RealLeague
{
	internal static class Namespace
	{
	}
}
