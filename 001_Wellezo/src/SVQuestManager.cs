using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the quests. A started quest runs its start actions, counts its tasks' progress from the
/// game's events (an item gained for ResourceChanged, a generic event for GenericEvent, a dialog
/// opened for UIOpenDialog, its time for CompleteWhenTimeIsUp) and, once its start actions and
/// tasks are done and it completes by itself, completes: its rewards are granted, QuestEvent
/// COMPLETE and QuestCompleteEvent are raised and its complete actions run. Quests marked
/// autoStart start when the game has loaded, or the player's level changes, and their requirements
/// hold. Quest state is in the player's save.
/// </summary>
public class SVQuestManager : MonoBehaviour, IUserBlobCallbacks2
{
	public const string RewardSource = "quest";

	public static SVQuestManager Instance { get; private set; }

	public void Awake()
	{
		if (Instance == this)
		{
			return;
		}
		Instance = this;
		SVEngineNotifications.ResourceChanged += OnResourceChanged;
		SVEngineNotifications.UIOpenDialog += OnDialogOpened;
		SVEngineNotifications.GameDidLoad += StartAutoStartQuests;
		SVLevelManager.LevelUp += OnLevelUp;
		QuestHooks.GenericEvent += OnGenericEvent;
		SVGameManager.Instance.RegisterComponentForUserBlob(this);
	}

	private void OnDestroy()
	{
		SVEngineNotifications.ResourceChanged -= OnResourceChanged;
		SVEngineNotifications.UIOpenDialog -= OnDialogOpened;
		SVEngineNotifications.GameDidLoad -= StartAutoStartQuests;
		SVLevelManager.LevelUp -= OnLevelUp;
		QuestHooks.GenericEvent -= OnGenericEvent;
		if (Instance == this)
		{
			Instance = null;
		}
	}

	private static IEnumerable<ProtoQuest> AllQuests
	{
		get { return SVProtoDatabase.GetDataByType<ProtoQuest>(true).Values; }
	}

	private static IEnumerable<ProtoQuest> ActiveQuests
	{
		get { return AllQuests.Where(q => q.runtimeState == ProtoQuestState.Active).ToList(); }
	}

	public static bool isQuestCompleted(string questId)
	{
		return StateOf(questId) == ProtoQuestState.Complete;
	}

	public static bool isQuestActive(string questId)
	{
		return StateOf(questId) == ProtoQuestState.Active;
	}

	/// <summary>Whether the quest has been started: it is active or complete.</summary>
	public static bool isQuestStarted(string questId)
	{
		return StateOf(questId) != ProtoQuestState.Idle;
	}

	private static ProtoQuestState StateOf(string questId)
	{
		ProtoQuest quest = SVProtoDatabase.GetDataByTypeAndId<ProtoQuest>(questId);
		return quest == null ? ProtoQuestState.Idle : quest.runtimeState;
	}

	public ProtoQuest GetQuest(string questId)
	{
		return SVProtoDatabase.GetDataByTypeAndId<ProtoQuest>(questId);
	}

	public ProtoQuestState GetState(string questId)
	{
		return StateOf(questId);
	}

	/// <summary>
	/// Starts the quest (a null quest does nothing): its tasks count from zero and its start
	/// actions run, unless skipStartActions.
	/// </summary>
	public void StartQuest(ProtoQuest quest, bool skipStartActions)
	{
		if (quest == null)
		{
			return;
		}
		quest.runtimeState = ProtoQuestState.Active;
		quest.runtimeStartTime = SVTime.CurrentUnix();
		foreach (ProtoQuestTask task in quest.tasks ?? new ProtoQuestTask[0])
		{
			task.runtimeProgress = 0;
		}
		quest.onCompleteActionSequence = null;
		quest.onStartActionSequence = skipStartActions ? null : Run(quest.id + "_start", quest.onStartActions);
		SVEngineNotifications.RaiseQuestEvent(quest.id, SVQuestEventType.ADDED);
		SVEngineNotifications.RaiseQuestEvent(quest.id, SVQuestEventType.ACTIVE);
		SVGameManager.RequestSaveUserBlob();
	}

	private static SVActionSequence Run(string name, SVProtoAction[] actions)
	{
		if (actions == null || actions.Length == 0 || SVActionManager.Instance == null)
		{
			return null;
		}
		var sequence = new SVActionSequence(name, actions);
		SVActionManager.Instance.Run(sequence);
		return sequence;
	}

	/// <summary>
	/// Completes the active quest of that id: with grantRewards its rewards are granted (and kept in
	/// lastGrantedRewards), its complete actions run, and the quests it spawns start.
	/// </summary>
	public void CompleteQuestWithId(string questId, bool grantRewards)
	{
		ProtoQuest quest = GetQuest(questId);
		if (quest == null || quest.runtimeState == ProtoQuestState.Complete)
		{
			return;
		}
		quest.runtimeState = ProtoQuestState.Complete;
		quest.lastGrantedRewards = new List<KeyValuePair<string, int>>();
		if (grantRewards)
		{
			foreach (ProtoQuestReward reward in QuestRewardManager.PeekQuestRewards(quest))
			{
				var item = new ItemReward(reward.item, reward.amount);
				if (item.Grant(reward.ignoreStorageLimit))
				{
					quest.lastGrantedRewards.Add(new KeyValuePair<string, int>(reward.item, reward.amount));
				}
			}
		}
		SVEngineNotifications.RaiseQuestEvent(quest.id, SVQuestEventType.COMPLETE);
		SVEngineNotifications.RaiseQuestCompleteEvent(quest.id);
		quest.onCompleteActionSequence = Run(quest.id + "_complete", quest.onCompleteActions);
		SVGameManager.RequestSaveUserBlob();
		foreach (ProtoQuest spawned in AllQuests.Where(q => q.spawnsFrom == quest.id && q.runtimeState == ProtoQuestState.Idle).ToList())
		{
			StartQuest(spawned, false);
		}
	}

	/// <summary>Sets the quest back to not started; with clearProgress its tasks count from zero again.</summary>
	public void ResetQuest(ProtoQuest quest, bool clearProgress)
	{
		if (quest == null)
		{
			return;
		}
		quest.runtimeState = ProtoQuestState.Idle;
		quest.onStartActionSequence = null;
		quest.onCompleteActionSequence = null;
		if (clearProgress)
		{
			foreach (ProtoQuestTask task in quest.tasks ?? new ProtoQuestTask[0])
			{
				task.runtimeProgress = 0;
			}
		}
		SVGameManager.RequestSaveUserBlob();
	}

	public void ResetQuest(string questId)
	{
		ResetQuest(GetQuest(questId), true);
	}

	/// <summary>The quest of the quest line that no other quest of the line spawns.</summary>
	public ProtoQuest GetFirstQuestInQuestLine(string questLine)
	{
		List<ProtoQuest> line = AllQuests.Where(q => q.questLine == questLine).ToList();
		return line.FirstOrDefault(q => !line.Any(other => other.id == q.spawnsFrom));
	}

	/// <summary>Fills every task of the quest line, from its first quest down the quests it spawns.</summary>
	public void CompleteTasksForQuestline(ProtoQuest firstQuest)
	{
		for (ProtoQuest quest = firstQuest; quest != null; quest = AllQuests.FirstOrDefault(q => q.spawnsFrom == quest.id && q.questLine == firstQuest.questLine))
		{
			foreach (ProtoQuestTask task in quest.tasks ?? new ProtoQuestTask[0])
			{
				task.runtimeProgress = task.amount;
			}
		}
		SVGameManager.RequestSaveUserBlob();
	}

	private void OnLevelUp(SVLevelManager levelManager, ProtoLevel level)
	{
		StartAutoStartQuests();
	}

	/// <summary>
	/// Runs again the start actions of the quests restored active before these had finished, then
	/// starts the autoStart quests whose requirements hold.
	/// </summary>
	private void StartAutoStartQuests()
	{
		foreach (ProtoQuest quest in ActiveQuests.Where(q => q.onStartActionSequence != null && !q.onStartActionSequence.IsComplete))
		{
			SVActionManager.Instance.Run(quest.onStartActionSequence);
		}
		foreach (ProtoQuest quest in AllQuests.Where(q => q.autoStart && q.runtimeState == ProtoQuestState.Idle && string.IsNullOrEmpty(q.spawnsFrom)).ToList())
		{
			if (quest.requirements.EvaluateOrDefault(true, new ProtoExpressionAutoEvalContext(quest)))
			{
				StartQuest(quest, false);
			}
		}
	}

	private void Update()
	{
		long now = SVTime.CurrentUnix();
		foreach (ProtoQuest quest in ActiveQuests)
		{
			foreach (ProtoQuestTask task in (quest.tasks ?? new ProtoQuestTask[0]).Where(t => t.type == QuestTaskType.CompleteWhenTimeIsUp))
			{
				if (now - quest.runtimeStartTime >= quest.durationSeconds)
				{
					task.runtimeProgress = task.amount;
				}
			}
			bool startDone = quest.onStartActionSequence == null || quest.onStartActionSequence.IsComplete;
			if (startDone && quest.autoComplete && quest.AreTasksComplete())
			{
				CompleteQuestWithId(quest.id, true);
			}
		}
	}

	private void Progress(QuestTaskType type, string param, int amount)
	{
		foreach (ProtoQuest quest in ActiveQuests)
		{
			bool progressed = false;
			foreach (ProtoQuestTask task in (quest.tasks ?? new ProtoQuestTask[0]).Where(t => t.type == type && t.param == param && t.runtimeProgress < t.amount))
			{
				task.runtimeProgress = Math.Min(task.amount, task.runtimeProgress + amount);
				progressed = true;
			}
			if (progressed)
			{
				SVEngineNotifications.RaiseQuestEvent(quest.id, SVQuestEventType.PROGRESS);
				SVGameManager.RequestSaveUserBlob();
			}
		}
	}

	private void OnResourceChanged(string inventoryName, string itemName, int amount, int delta, bool updateHud)
	{
		if (delta > 0 && inventoryName == InventoryHelper.Currency.GetName())
		{
			Progress(QuestTaskType.ResourceChanged, itemName, delta);
		}
	}

	private void OnDialogOpened(string dialogId)
	{
		Progress(QuestTaskType.UIOpenDialog, dialogId, 1);
	}

	private void OnGenericEvent(string eventId, string[] eventParams)
	{
		Progress(QuestTaskType.GenericEvent, eventId, 1);
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		foreach (ProtoQuest quest in AllQuests.Where(q => q.runtimeState != ProtoQuestState.Idle))
		{
			var saved = new BlobSaveDictionary();
			saved.Add("state", (int)quest.runtimeState);
			saved.Add("startTime", quest.runtimeStartTime);
			saved.Add("startDone", quest.onStartActionSequence == null || quest.onStartActionSequence.IsComplete);
			var progress = new BlobSaveList();
			foreach (ProtoQuestTask task in quest.tasks ?? new ProtoQuestTask[0])
			{
				progress.Add(task.runtimeProgress);
			}
			saved.Add("progress", progress);
			data.Add(quest.id, saved);
		}
		return data;
	}

	/// <summary>
	/// Puts every quest back as saved; a quest that was active before its start actions had finished
	/// runs them again from the first once the game has loaded.
	/// </summary>
	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		foreach (ProtoQuest quest in AllQuests)
		{
			Dictionary<string, object> saved = membersAndValues.GetDictionary(quest.id);
			quest.runtimeState = saved == null ? ProtoQuestState.Idle : (ProtoQuestState)saved.GetOrDefault("state", 0);
			quest.runtimeStartTime = saved == null ? 0 : saved.GetOrDefault("startTime", 0L);
			bool startDone = saved == null || quest.runtimeState != ProtoQuestState.Active || saved.GetOrDefault("startDone", true);
			quest.onStartActionSequence = startDone ? null : new SVActionSequence(quest.id + "_start", quest.onStartActions);
			List<int> progress = saved == null ? null : saved.GetList<int>("progress");
			ProtoQuestTask[] tasks = quest.tasks ?? new ProtoQuestTask[0];
			for (int i = 0; i < tasks.Length; i++)
			{
				tasks[i].runtimeProgress = progress != null && i < progress.Count ? progress[i] : 0;
			}
		}
	}
}
