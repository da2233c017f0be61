using UnityEngine;

/// <summary>A card of the market showing one market item; its extras (MarketCardExtra) are set up with it.</summary>
public class MarketCard : MonoBehaviour
{
	public IProtoMarketItem MarketItem { get; private set; }

	public void Setup(IProtoMarketItem marketItem)
	{
		MarketItem = marketItem;
		foreach (MarketCardExtra extra in GetComponentsInChildren<MarketCardExtra>(true))
		{
			extra.Setup(this, marketItem);
		}
	}
}
