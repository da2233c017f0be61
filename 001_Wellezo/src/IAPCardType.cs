/// <summary>
/// Store card kinds valued 0 to 6; Undefined is last, not the default.
/// </summary>
public enum IAPCardType
{
	Coins,
	Keys,
	SpecialCurrency,
	StarterPack,
	Consumables,
	ThemePack,
	Undefined
}
