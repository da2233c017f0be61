using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin.ZLocalization;
using UnityEngine;

/// <summary>
/// The dialog that shows rewards to collect: a label per reward ("Rewards" children) and a
/// "Collect" button. Collecting grants the rewards (unless it was set up not to), closes the dialog
/// it was opened over, and closes itself.
/// </summary>
public class GenericCollectDialog : MonoBehaviour
{
	public Dictionary<string, int> Rewards = new Dictionary<string, int>();

	private GameObject _dialogToClose;
	private bool _grantReward = true;

	public bool Collected { get; private set; }

	/// <summary>Shows the rewards under the title (its "Dialogs" key; none when null).</summary>
	public void Setup(string titleKey, GameObject dialogToClose, bool grantReward)
	{
		_dialogToClose = dialogToClose;
		_grantReward = grantReward;
		Transform list = transform.Find("Rewards") ?? NGUITools.AddChild(gameObject).transform;
		list.name = "Rewards";
		UIHelper.RemoveAllChildren(list.gameObject);
		if (!string.IsNullOrEmpty(titleKey))
		{
			(GetComponent<UILabel>() ?? gameObject.AddComponent<UILabel>()).text = ZLoc.T("Dialogs", titleKey);
		}
		foreach (KeyValuePair<string, int> reward in Rewards)
		{
			GameObject cell = NGUITools.AddChild(list.gameObject);
			cell.name = reward.Key;
			cell.AddComponent<UILabel>().text = reward.Value + " " + reward.Key;
		}
		Transform collect = transform.Find("Collect");
		if (collect == null)
		{
			GameObject button = NGUITools.AddChild(gameObject);
			button.name = "Collect";
			button.AddComponent<UIButton>().onClick.Add(new EventDelegate(Collect));
		}
	}

	public void Collect()
	{
		if (Collected)
		{
			return;
		}
		Collected = true;
		if (_grantReward)
		{
			foreach (KeyValuePair<string, int> reward in Rewards.ToList())
			{
				new ItemReward(reward.Key, reward.Value).Grant();
			}
		}
		if (SVUIManager.Instance != null)
		{
			if (_dialogToClose != null)
			{
				SVUIManager.Instance.CloseDialog(_dialogToClose);
			}
			SVUIManager.Instance.CloseDialog(gameObject);
		}
	}
}
