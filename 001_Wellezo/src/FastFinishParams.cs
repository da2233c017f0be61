using System.Collections.Generic;

public class FastFinishParams
{
    public string BodyTextLocKey = null; // Loc key shown in the body text
    public Dictionary<string, object> BodyTextReplacements = null; // Extra key-value replacements for the loc key
    public string ItemDescription = null; // Loc key for the item description
    /// <summary>
    /// Evaluated at construction, so the default currency comes from the proto database at the time
    /// each instance is created.
    /// </summary>
    public string FinishCurrency = GameProtoDatabase.GetHardCostCurrencyName(); // Allows the currency to be set
    public string PicURL = null; // URL for the pic to show in the header
    /// <summary>
    /// A value of 0 appears to mean no override.
    /// </summary>
    public int FinishCostOverride = 0; // Allows an explicit cost to be set
    public bool IsTitleBoosted = false;
    public string TitleKeyOverride = null; // Loc key shown in the title
}
