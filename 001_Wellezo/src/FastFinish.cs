using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finishes the wait of the mill it sits on (or under) at once for hard currency: its prompt shows
/// the price, and its button pays it and finishes the wait.
/// </summary>
public class FastFinish : MonoBehaviour
{
	/// <summary>Set by a harvestable deco, whose wait can't be skipped: no prompt shows.</summary>
	public bool _disableSkipForHarvestableDeco;

	private FastFinishParams _params = new FastFinishParams();

	private GameObject _prompt;

	public void Setup(FastFinishParams param)
	{
		_params = param ?? new FastFinishParams();
	}

	private MillStage Stage { get { return GetComponentInParent<MillStage>(); } }

	/// <summary>The price now: the params' override, else the price of the seconds left of the wait.</summary>
	public int Cost
	{
		get
		{
			if (_params.FinishCostOverride > 0)
			{
				return _params.FinishCostOverride;
			}
			MillStage stage = Stage;
			return stage == null ? 0 : SVFastFinish.GetFastFinishCost(Mathf.CeilToInt(stage.DoneAt - Time.time), false);
		}
	}

	/// <summary>Opens the prompt from the prefab's path over the UI, its label showing the price.</summary>
	public void ShowFastFinishPrompt(string prefabPath)
	{
		if (_disableSkipForHarvestableDeco || Stage == null || Stage.State != MillStageState.Active)
		{
			return;
		}
		if (_prompt != null)
		{
			Destroy(_prompt);
		}
		GameObject root = SVUIManager.Instance.UIRoot.gameObject;
		GameObject prefab = SVAssetManager.Load<GameObject>(prefabPath);
		_prompt = prefab != null ? NGUITools.AddChild(root, prefab) : NGUITools.AddChild(root);
		UILabel label = _prompt.GetComponentInChildren<UILabel>(true) ?? _prompt.AddComponent<UILabel>();
		label.text = Cost + " " + _params.FinishCurrency;
		UIButton button = _prompt.GetComponentInChildren<UIButton>(true) ?? _prompt.AddComponent<UIButton>();
		button.onClick.Add(new EventDelegate(Finish));
	}

	/// <summary>Pays the price and finishes the wait; nothing when it can't be paid or the wait is over.</summary>
	public void Finish()
	{
		MillStage stage = Stage;
		if (stage == null || stage.State != MillStageState.Active)
		{
			return;
		}
		int cost = Cost;
		if (cost > 0 && !InventoryHelper.DeductRequirements(new[] { new KeyValuePair<string, int>(_params.FinishCurrency, cost) }, InventoryHelper.Currency, "fast_finish", 0))
		{
			return;
		}
		stage.FinishWait();
		if (_prompt != null)
		{
			Destroy(_prompt);
		}
	}
}
