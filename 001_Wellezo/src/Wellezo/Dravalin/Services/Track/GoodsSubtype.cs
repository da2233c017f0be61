/*
 * Goods subtype; Null is an ordinary member with value 1, not a null reference.
 */
namespace Wellezo.Dravalin.Services.Track
{
    public enum GoodsSubtype
    {
        Perpetual,
        Null
    }

    
}
