/// <summary>
/// Declares delegates for mobile storage errors and successes, an add-or-deduct inventory
/// transaction enum, and an item handler that also takes a finish currency.
/// </summary>
public delegate void MobileStorageOpErrorHandler(string errorCode, string errorDescription);
public delegate void MobileStorageOpSuccessHandler(System.Collections.Generic.List<string> zids, System.Collections.Generic.Dictionary<string, object> responseData);
public enum InventoryTransactionType
{
    ADD,
    DEDUCT
}
public delegate void ItemIdHandlerWithCurrency(string itemId, string finishCurrency);
