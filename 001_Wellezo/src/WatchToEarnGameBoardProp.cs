using UnityEngine;

/// <summary>
/// The watch-to-earn prop on the board: a click opens the board's reward wheel. Its branded prop,
/// which hides itself at its start, shows on the periodic update while the wheel's revamp is on.
/// </summary>
public class WatchToEarnGameBoardProp : MonoBehaviour
{
	public W2EBrandedHudProp branded;

	private void Start()
	{
		SVGameNotifications.PeriodicUpdate9Sec += ShowBranded;
	}

	private void OnDestroy()
	{
		SVGameNotifications.PeriodicUpdate9Sec -= ShowBranded;
	}

	private void ShowBranded()
	{
		branded.gameObject.SetActive(RewardWheelManager.REVAMP_ON);
	}

	public void OnClick()
	{
		RewardWheelManager.Instance.OpenGameBoardWheelDialog();
	}
}
