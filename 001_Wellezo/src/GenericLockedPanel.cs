using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.ZLocalization;

/// <summary>
/// The notice that a feature is still locked: its title, the level line (with the level it opens
/// at), the description and the feature's icon, texts from the Dialogs catalog.
/// </summary>
public class GenericLockedPanel : ViewModelBase
{
	public enum IconType
	{
		Events,
		EventWreckageLocked,
		CruiseShip,
		CruiseShipHoldout,
		WaterfallHoldout,
		WaterfallDlcDownloading,
		WaterfallLocked,
		WaterfallNotActive
	}

	public int UnlockLevel { get; private set; }
	public string Title { get; private set; }
	public string LevelText { get; private set; }
	public string Description { get; private set; }
	public IconType Icon { get; private set; }

	/// <summary>Opens the notice; a null or empty key leaves its line empty.</summary>
	public static GenericLockedPanel SpawnGenericLockedDialog(int unlockLevel, string titleKey, string levelKey, string descriptionKey, IconType iconType, bool isSocial = false, bool autoFocus = false)
	{
		GenericLockedPanel panel = SVUIManager.Instance.OpenCustomDialog<GenericLockedPanel>();
		if (panel == null)
		{
			return null;
		}
		Dictionary<string, object> level = new Dictionary<string, object> { { "level", unlockLevel } };
		panel.UnlockLevel = unlockLevel;
		panel.Title = Text(titleKey, level);
		panel.LevelText = Text(levelKey, level);
		panel.Description = Text(descriptionKey, level);
		panel.Icon = iconType;
		panel.NotifyAllPropertiesChanged();
		return panel;
	}

	/// <summary>Opens the notice; the countdown end (-1 for none) and the button are not shown by this panel.</summary>
	public static GenericLockedPanel SpawnGenericLockedDialog(int unlockLevel, string titleKey, string levelKey, string descriptionKey, IconType iconType, bool isSocial, bool autoFocus, string buttonKey, long countdownEnd, bool showCountdown)
	{
		return SpawnGenericLockedDialog(unlockLevel, titleKey, levelKey, descriptionKey, iconType, isSocial, autoFocus);
	}

	private static string Text(string key, Dictionary<string, object> replacements)
	{
		return string.IsNullOrEmpty(key) ? string.Empty : ZLoc.T("Dialogs", key, replacements);
	}
}
