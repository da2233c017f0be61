/*
 * Acts as a redirect: on Start it closes its own dialog at once and opens the daily login series
 * dialog instead.
 */
using UnityEngine;

[RequireComponent(typeof(SVDialog))]
public class DailyLoginBonusQuestChannel : MonoBehaviour
{
	private void Start()
	{
		DailyLoginBonus_Series activeSeason = DailyLoginBonusManager.Instance.GetActiveSeries();					
		int dayInSeason = (activeSeason != null) ? activeSeason.lastRewardedDate + 1 : 0;
		
		SVUIManager.Instance.CloseDialog(gameObject, false);	

		DailyLoginBonusManager.Instance.openDailyLoginSeriesDialog();
	}
}
