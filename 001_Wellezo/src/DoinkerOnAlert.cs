using UnityEngine;

/// <summary>
/// The bouncing alert on a HUD button (its Alert object). Shown, it stays NextDurationSeconds by
/// game time (a scripted action sets it for the next showing), or until hidden when that is 0.
/// </summary>
public class DoinkerOnAlert : MonoBehaviour
{
	public static float NextDurationSeconds;

	public GameObject Alert;

	private float _hideAt = float.PositiveInfinity;

	public void ShowAlert()
	{
		if (Alert != null)
		{
			Alert.SetActive(true);
		}
		_hideAt = NextDurationSeconds > 0f ? Time.time + NextDurationSeconds : float.PositiveInfinity;
		NextDurationSeconds = 0f;
	}

	public void HideAlert()
	{
		if (Alert != null)
		{
			Alert.SetActive(false);
		}
		_hideAt = float.PositiveInfinity;
	}

	private void Update()
	{
		if (Time.time >= _hideAt)
		{
			HideAlert();
		}
	}
}
