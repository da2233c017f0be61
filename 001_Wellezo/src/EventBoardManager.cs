using UnityEngine;

/// <summary>
/// The event board's feature: it opens from the level the setting EventBoardUnlockLevel names (7
/// when unset), and then the board's dialog opens on a tap.
/// </summary>
public class EventBoardManager : MonoBehaviour
{
	public const string UnlockLevelSetting = "EventBoardUnlockLevel";
	public const string DialogName = "EventBoard";

	public static EventBoardManager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	public int GetUnlockLevel()
	{
		return SVProtoDatabase.GetSettingOrDefault(UnlockLevelSetting, 7);
	}

	public bool IsFeatureActive()
	{
		return SVLevelManager.Instance.Level >= GetUnlockLevel();
	}

	public void OpenEventBoardDialog()
	{
		SVUIManager.Instance.OpenDialogByName(DialogName);
	}
}
