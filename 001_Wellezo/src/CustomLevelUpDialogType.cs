/// <summary>
/// Level-up dialog variants: UnlockedItems (0) and UnlockedFeatures (1).
/// </summary>
public enum CustomLevelUpDialogType
{
	UnlockedItems,
	UnlockedFeatures,
}
