/// <summary>
/// Analytics event names valued 0 to 15, commerce events first, then level and achievement events
/// such as SPEND_CREDITS and ACHIEVE_LEVEL.
/// </summary>
public enum BranchEventType
{
    //Commerce
    ADD_TO_CART,
    ADD_TO_WISHLIST,
    VIEW_CART,
    INITIATE_PURCHASE,
    ADD_PAYMENT_INFO,
    PURCHASE,
    //Levels and Achievements
    SPEND_CREDITS,
    SEARCH,
    VIEW_ITEM,
    VIEW_ITEMS,
    RATE,
    SHARE,
    COMPLETE_REGISTRATION,
    COMPLETE_TUTORIAL,
    ACHIEVE_LEVEL,
    UNLOCK_ACHIEVEMENT
}
