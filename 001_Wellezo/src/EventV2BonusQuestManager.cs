using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bonus quests of a timed event (ProtoEventV2.bonusQuests), held by its context. While the
/// event is active for the player they run one after another: the first not yet started starts
/// once the ones before it are complete and rewarded. A completed quest's loot table is granted at
/// once when its autoGrantReward is set or the event has no bonus reward dialog; else the event's
/// BonusRewardDialog shows it and grants it when it closes; a SingleRepeatableQuest then starts
/// again. The quests' progress is the quest manager's; which rewards were granted is kept in the
/// event's save.
/// </summary>
public class EventV2BonusQuestManager
{
	private readonly IEventTypeV2Context _context;
	private readonly List<string> _rewarded = new List<string>();
	private ProtoEventV2BonusQuest _showing;

	public EventV2BonusQuestManager(IEventTypeV2Context context)
	{
		_context = context;
	}

	private ProtoEventV2BonusQuest[] BonusQuests
	{
		get { return _context.ProtoEventV2 == null || _context.ProtoEventV2.bonusQuests == null ? new ProtoEventV2BonusQuest[0] : _context.ProtoEventV2.bonusQuests; }
	}

	/// <summary>
	/// Rewards the first completed quest not rewarded yet, or, while the event is active for the
	/// player, starts the next quest once those before it are rewarded.
	/// </summary>
	public void Update(bool activeForMe)
	{
		if (_showing != null || SVQuestManager.Instance == null)
		{
			return;
		}
		foreach (ProtoEventV2BonusQuest bonusQuest in BonusQuests)
		{
			if (!SVQuestManager.isQuestStarted(bonusQuest.questId))
			{
				if (activeForMe)
				{
					SVQuestManager.Instance.StartQuest(SVQuestManager.Instance.GetQuest(bonusQuest.questId), false);
				}
				return;
			}
			if (!SVQuestManager.isQuestCompleted(bonusQuest.questId))
			{
				return;
			}
			if (!_rewarded.Contains(bonusQuest.questId))
			{
				Reward(bonusQuest);
				return;
			}
		}
	}

	private void Reward(ProtoEventV2BonusQuest bonusQuest)
	{
		string dialogName = _context.ProtoEventV2.BonusRewardDialog;
		GameObject dialog = bonusQuest.autoGrantReward || string.IsNullOrEmpty(dialogName) ? null : SVUIManager.Instance.OpenDialogByName(dialogName);
		if (dialog == null)
		{
			Grant(bonusQuest);
			return;
		}
		_showing = bonusQuest;
		EventV2_BonusQuestRewarDialogViewModel viewModel = dialog.GetComponent<EventV2_BonusQuestRewarDialogViewModel>();
		if (viewModel != null)
		{
			viewModel.Initialize(null, bonusQuest, _context);
		}
		dialog.GetComponent<SVDialog>().CloseDelegate = delegate
		{
			_showing = null;
			Grant(bonusQuest);
		};
	}

	private void Grant(ProtoEventV2BonusQuest bonusQuest)
	{
		if (_rewarded.Contains(bonusQuest.questId))
		{
			return;
		}
		if (bonusQuest.questType == (int)BonusQuestType.SingleRepeatableQuest)
		{
			SVQuestManager.Instance.ResetQuest(bonusQuest.questId);
		}
		else
		{
			_rewarded.Add(bonusQuest.questId);
		}
		foreach (BaseReward reward in LootTableManager.Instance.RollRewards(bonusQuest.lootTableId))
		{
			if (reward is IGrantableReward)
			{
				(reward as IGrantableReward).Grant(false);
			}
		}
		SVGameManager.RequestSaveUserBlob();
	}

	/// <summary>The ids of the quests whose rewards were granted.</summary>
	public BlobSaveList GetBlobDataToSave()
	{
		BlobSaveList data = new BlobSaveList();
		foreach (string questId in _rewarded)
		{
			data.Add(questId);
		}
		return data;
	}

	public void RestoreFromBlobData(List<object> savedData)
	{
		_rewarded.Clear();
		foreach (object questId in savedData)
		{
			_rewarded.Add(Convert.ToString(questId));
		}
	}
}
