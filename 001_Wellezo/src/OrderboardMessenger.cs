/// <summary>
/// Declares delegates for an item id, an item id with a used id, and loading progress with
/// replacements.
/// </summary>
public delegate void ItemIdHandler(string itemId);
public delegate void ItemIdWithItemUsedHandler(string itemId, string usedId);
public delegate void LoadingScreenProgressFunc(string locKey, float progress, params object[] replacements);
