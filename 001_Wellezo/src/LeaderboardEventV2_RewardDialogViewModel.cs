using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The dialog of a leaderboard stage's result: the player's final place among the players ranked,
/// the reward tier it reaches and that tier's loot. Collecting closes it and ends the stage, which
/// grants the loot.
/// </summary>
public class LeaderboardEventV2_RewardDialogViewModel : ViewModelBase
{
	private LeaderboardStage _stage;
	private Action _onCollect;

	public void Setup(LeaderboardStage stage, Action onCollect)
	{
		_stage = stage;
		_onCollect = onCollect;
		NotifyAllPropertiesChanged();
	}

	/// <summary>The player's final place, counting from 1.</summary>
	public int getFinalPosition
	{
		get { return _stage == null ? 0 : _stage.finalRank + 1; }
	}

	public int getFinalCardinality
	{
		get { return _stage == null ? 0 : _stage.finalCardinality; }
	}

	public string getTierId
	{
		get { return _stage == null || _stage.currentRewardTier == null ? string.Empty : _stage.currentRewardTier.tierId; }
	}

	public string getTierIcon
	{
		get { return _stage == null || _stage.currentRewardTier == null ? string.Empty : _stage.currentRewardTier.iconName; }
	}

	/// <summary>The items and amounts of the tier's loot.</summary>
	public KeyValuePair<string, int>[] peekRewards
	{
		get
		{
			if (_stage == null || _stage.currentRewardTier == null)
			{
				return new KeyValuePair<string, int>[0];
			}
			return LootTableManager.Instance.PeekRewards(_stage.currentRewardTier.lootTableId).Select(r => new KeyValuePair<string, int>(r.ItemId, r.Quantity)).ToArray();
		}
	}

	/// <summary>Closes the dialog and ends the stage, once.</summary>
	public void collect()
	{
		Action onCollect = _onCollect;
		_onCollect = null;
		SVUIManager.Instance.CloseDialog(gameObject, false);
		if (onCollect != null)
		{
			onCollect();
		}
	}
}
