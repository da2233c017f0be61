using Legacy.Wellezo.Dravalin.ZLocalization;

/// <summary>
/// The localization token of an item's name (the Item package's id + "_name" string), so the text
/// that names the item takes the form that fits the count.
/// </summary>
public static class HeroItemExtensions
{
	public static ILocalizerToken GetItemNameToken(this ProtoData protoData, int count = 1)
	{
		return ZLoc.TK("Item", protoData.id + "_name", string.Empty, count);
	}
}
