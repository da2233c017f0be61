/*
 * Points this sprite at the free gift item's icon when it wakes, checking inventory item data
 * first and market item data second.
 */
using UnityEngine;


// ======================================================================
public class FreeGiftWithPurchaseSprite : UISprite
{
    // ======================================================================
    protected override void Awake () {
        enabled = true;

        UIAtlas atlas;
        string itemProtoName = FreeGiftWithPurchase.GetFreeGiftItem();
        ProtoInventoryItem invProto = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(itemProtoName);
        IProtoMarketItem mktProto = SVProtoDatabase.GetDataByTypeAndId<IProtoMarketItem>(itemProtoName);
        // Inventory data wins even when market data also exists.
        if (invProto != null)
        {
            atlas = SVUIManager.Instance.GetAtlasForSpriteName(invProto.Icon, null);
            // If no atlas holds the icon, the sprite keeps its existing atlas and name.
            if (atlas != null)
            {
                this.atlas = atlas;
                spriteName = invProto.Icon;
            }
        }
        else if (mktProto != null)
        {
            // This is the same lookup as above, but it uses the market icon name.
            atlas = SVUIManager.Instance.GetAtlasForSpriteName(mktProto.marketIcon, null);
            if (atlas != null)
            {
                this.atlas = atlas;
                spriteName = mktProto.marketIcon;
            }
        }
    }
}
