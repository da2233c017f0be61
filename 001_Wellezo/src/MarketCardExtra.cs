/*
 * Stores the market card and item passed to Setup in protected fields that derived classes can
 * read.
 */
using UnityEngine;

public class MarketCardExtra : MonoBehaviour {
    protected IProtoMarketItem _marketItem;
    protected MarketCard _marketCard;

    virtual public void Setup(MarketCard marketCard, IProtoMarketItem marketItem){
        _marketCard = marketCard;
        _marketItem = marketItem;
    }
}
