/*
 * Flips the assigned info object's active state on each press, judged by activeInHierarchy.
 */
using UnityEngine;

public class CTMInfoButtonAction : SVButtonAction
{
	public GameObject prefabInfo;
	
	protected override void PerformAction()
	{
		Debug.LogError("Coming here ctm info");
		if(prefabInfo.activeInHierarchy)
		{
			prefabInfo.SetActive(false);
		}
		else
		{
			prefabInfo.SetActive(true);
		}
	}
}
