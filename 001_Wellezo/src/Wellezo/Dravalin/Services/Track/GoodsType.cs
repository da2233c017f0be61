/*
 * Goods kinds; Consumable is 0 and so the default.
 */
namespace Wellezo.Dravalin.Services.Track
{
    public enum GoodsType
    {
        Consumable,
        Durable
    }

    
}
