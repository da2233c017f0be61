using UnityEngine;

/// <summary>The watch-to-earn prop on the board: a click opens the board's reward wheel.</summary>
public class WatchToEarnGameBoardProp : MonoBehaviour
{
	public void OnClick()
	{
		RewardWheelManager.Instance.OpenGameBoardWheelDialog();
	}
}
