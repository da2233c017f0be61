/// <summary>
/// Describes what a market-listed item exposes: its icon, costs, unlock level, and expressions for
/// visibility and buyability. It also carries instance and group limits, build output, sell price,
/// prefab overrides and expiry settings. Every member except the purchase costs can be both read
/// and written.
/// </summary>
public interface IProtoMarketItem {
    string marketIcon { get; set; }
    /// <summary>
    /// The only get-only member, giving costs as string-to-int pairs rather than as a dictionary.
    /// </summary>
    System.Collections.Generic.KeyValuePair<string, int>[] currentPurchaseCosts { get; }
    int levelUnlock { get; set; }
    bool showInMarket { get; set; }
    ProtoExpression visibleExpression { get; set; }
    ProtoExpression buyableExpression { get; set; }
    int marketPriority { get; set; }
    int maxInstances { get; set; }
    string groupName { get; set; }
    int groupLimit { get; set; }
    string buildItem { get; set; }
    int buildAmount { get; set; }
    int sellPrice { get; set; }
    bool suppressAvailabilityAlert { get; set; }
    /// <summary>
    /// Stored as a plain int rather than the MarketCategory enum type, so any conversion is left to
    /// the code that reads it.
    /// </summary>
    int marketCategory { get; set; }
    int blobLoadLimit { get; set; }
    bool isGranted { get; set; }
    ProtoExpression customMarketPrefabExpression { get; set; }
    string customMarketPrefab { get; set; }
    ProtoExpression overrideMarketPrefabExpression { get; set; }
    string overrideMarketPrefab { get; set; }
    string cardDataProtoId { get; set; }
    ProtoExpression visibleEndtimeExpression { get; set; }
    string expiringTimeKey { get; set; }
    ProtoExpression expiringEndtimeExpression { get; set; }
    string lockedTextOverride { get; set; }
    bool peepSpawner { get; set; }
    string expiredDialogPath { get; set; }
    string backgroundColorOverride { get; set; }
    ProtoExpression purchaseCostAmountMultiplierExpression { get; set; }
    bool forciblyCheckVisibilityInMarket { get; set; }
    ProtoExpression visibleExpressionForMarket { get; set; }
}
