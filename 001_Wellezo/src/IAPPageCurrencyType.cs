/// <summary>
/// Four currency groupings for a store page, valued 0 to 3.
/// </summary>
public enum IAPPageCurrencyType
{
	SoftCurrency,
	HardCurrency,
	SpecialCurrency,
	Consumables
}
