/// <summary>What a flash sale discounts: nothing, the preset sale packs, or the whole store.</summary>
public enum FlashSaleType
{
	None,
	Preset,
	Storewide
}
