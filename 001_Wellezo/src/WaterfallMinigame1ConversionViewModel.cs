using Game.Waterfall;
using UnityEngine;

/// <summary>
/// The dialog that opens the bubble-shooter minigame from the waterfall's main screen: its play
/// button opens the minigame with the game data's bubble shooter, unless the minigame cools down;
/// its close button goes back to the waterfall.
/// </summary>
public class WaterfallMinigame1ConversionViewModel : ViewModelBase
{
	public const string MinigameDialog = "UI-Prefabs/Waterfall_Minigame1";

	public bool IsMinigameCooldown
	{
		get { return WaterfallManager.Instance.IsMinigameCooldown; }
	}

	public void OnPlayClicked()
	{
		if (IsMinigameCooldown || WaterfallMinigameManager.Instance._minigame1Data == null)
		{
			return;
		}
		SVUIManager.Instance.CloseDialog(gameObject);
		GameObject minigame = SVUIManager.Instance.OpenDialogByName(MinigameDialog);
		minigame.GetComponent<WaterfallMinigame1ViewModel>().Initialize(null, WaterfallMinigameManager.Instance._minigame1Data);
	}

	public void OnCloseClicked()
	{
		SVUIManager.Instance.CloseDialog(gameObject);
		WaterfallManager.Instance.ShowAppropriateDialog();
	}
}
