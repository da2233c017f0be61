/*
 * Bond kinds with explicit values; Friend is 0 and the default.
 */
namespace Wellezo.Dravalin.Services.Graph
{
    public enum BondType
    {
        Friend = 0,
        Family = 1
    };
}
