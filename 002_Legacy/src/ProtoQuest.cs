/*
 * Defines a quest record in two parts. The tagged part is loaded by protobuf-net: tasks, rewards,
 * reward groups, dialogs, timing expressions and actions. The untagged fields hold state kept at
 * runtime, such as progress state, start time, spawned quests and action sequences. The
 * constructor starts the three arrays empty. The lookup methods scan those arrays linearly and
 * return the first match or null. AreTasksComplete compares each task's runtimeProgress with its
 * amount.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
[ProtoQuestValidator]
public class ProtoQuest : ProtoData
{
	[ProtoMember(2, IsRequired = false)]
	public bool visible;

	[ProtoMember(3, IsRequired = false)]
	public ProtoExpression requirements;

	[ProtoMember(4, IsRequired = false)]
	[ProtoIdReferenceValidator(typeof(ProtoQuest), false, null)]
	public string spawnsFrom;

	[ProtoMember(5, IsRequired = false)]
	public string questLine;

	[ProtoMember(8, IsRequired = false)]
	public int durationSeconds;

	[ProtoMember(9, IsRequired = false)]
	public ProtoExpression startAfter;

	[ProtoMember(10, IsRequired = false)]
	public ProtoExpression startBy;

	[ProtoMember(11, IsRequired = false)]
	public ProtoExpression finishBy;

	[ProtoMember(12, IsRequired = false)]
	public ProtoQuestTask[] tasks;

	[ProtoMember(14, IsRequired = false)]
	public bool showIntroDialog;

	[ProtoMember(15, IsRequired = false)]
	[ResourcePathValidator]
	public string introDialog;

	[ProtoMember(16, IsRequired = false)]
	[ResourcePathValidator]
	public string progressDialog;

	[ProtoMember(17, IsRequired = false)]
	[ResourcePathValidator]
	public string completeDialog;

	[ProtoMember(18, IsRequired = false)]
	[ResourcePathValidator]
	public string expiringDialog;

	[ProtoMember(19, IsRequired = false)]
	[ResourcePathValidator]
	public string expiredDialog;

	[ProtoMember(23, IsRequired = false)]
	[IconReferenceValidator]
	public string questIcon;

	[ProtoMember(25, IsRequired = false)]
	public string giverName;

	[ProtoMember(26, IsRequired = false)]
	public bool autoStart;

	[ProtoMember(27, IsRequired = false)]
	public bool autoSpawn;

	[ProtoMember(28, IsRequired = false)]
	public SVProtoAction[] onStartActions;

	[ProtoMember(29, IsRequired = false)]
	public SVProtoAction[] onCompleteActions;

	[ProtoMember(30, IsRequired = false)]
	public bool autoComplete;

	[ProtoMember(31, IsRequired = false)]
	public string giverIntroAnimation;

	[ProtoMember(32, IsRequired = false)]
	public string giverProgressAnimation;

	[ProtoMember(33, IsRequired = false)]
	public string giverCompletionAnimation;

	[ProtoMember(34, IsRequired = false)]
	public string completeSoundId;

	[ProtoMember(35, IsRequired = false)]
	public ProtoQuestReward[] rewards;

	[ProtoMember(37, IsRequired = false)]
	[IconReferenceValidator]
	public string timerIcon;

	[IconReferenceValidator]
	[ProtoMember(38, IsRequired = false)]
	public string questLogCellBackground;

	[ProtoMember(39, IsRequired = false)]
	public ProtoQuestGroup[] rewardGroups;

	[ProtoMember(41, IsRequired = false)]
	public ProtoExpression showInUI;

	[ProtoMember(42, IsRequired = false)]
	public bool showQuestHudTimer;

	[ProtoMember(43, IsRequired = false)]
	public bool autoPopExpiring;

	[ProtoMember(44, IsRequired = false)]
	public bool autoPopExpired;

	[ProtoMember(45, IsRequired = false)]
	public bool inheritStartTime;

	[ProtoMember(46, IsRequired = false)]
	public float questLogCellBGScaleOverride;

	[ProtoMember(47, IsRequired = false)]
	public bool isFTUE;

	[ProtoMember(48, IsRequired = false)]
	public bool invisibleAutoComplete;

	[ProtoMember(49, IsRequired = false)]
	public bool expireSilently;

	[ProtoMember(50, IsRequired = false)]
	public bool markCompleteOnExpire;

	[ProtoMember(51, IsRequired = false)]
	public int logPriority;

	[ProtoMember(52, IsRequired = false)]
	public string rewardIconOverride;

	[ProtoMember(53, IsRequired = false)]
	public string rewardTextOverride;

	[ProtoMember(54, IsRequired = false)]
	public bool resetTimerOnFirstSight;

	[ProtoMember(55, IsRequired = false)]
	public bool showAfterCompleteUntilExpire;

	[ProtoMember(56, IsRequired = false)]
	public bool isStoryMoment;

	[ProtoMember(57, IsRequired = false)]
	public string questLogCellPrefab;

	[ProtoMember(58, IsRequired = false)]
	public bool consumeTaskItems;

	[ProtoMember(59, IsRequired = false)]
	public ProtoExpression autoCompleteExpression;

	/// <summary>
	/// Fields from here on carry no ProtoMember tag, so they are not part of the serialized data
	/// and are filled in by code at runtime.
	/// </summary>
	public List<ProtoQuest> spawns;

	public Dictionary<string, int> questLineRewards;

	public int questLineIndex;

	public int questLineCount;

	public ProtoQuestState runtimeState;

	public long runtimeStartTime;

	public long visibleTime;

	public bool logOpenedSinceActivation;

	public List<string> childQuests;

	public bool isDynamic;

	public SVActionSequence onStartActionSequence;

	public SVActionSequence onCompleteActionSequence;

	/// <summary>
	/// Starting the arrays empty means a quest built with this constructor that gets no tasks,
	/// rewards or groups still has non-null arrays. The lookup loops below depend on that for
	/// rewardGroups and rewards.
	/// </summary>
	public ProtoQuest()
	{
		tasks = new ProtoQuestTask[0];
		rewards = new ProtoQuestReward[0];
		rewardGroups = new ProtoQuestGroup[0];
		onStartActionSequence = null;
		onCompleteActionSequence = null;
	}

	public override string ToString()
	{
		// Formats as id, state and start time separated by " : ", for example "q1 : <state> : 0"
		// for a quest that has not started.
		return string.Format("{0} : {1} : {2}", id, runtimeState, runtimeStartTime);
	}

	/// <summary>
	/// A quest counts as complete only when every task's runtimeProgress is at least its amount. A
	/// null or empty task array counts as complete, and so does a task with an amount of 0.
	/// </summary>
	public bool AreTasksComplete()
	{
		if (tasks != null)
		{
			ProtoQuestTask[] array = tasks;
			foreach (ProtoQuestTask protoQuestTask in array)
			{
				// Returns at the first task still short. For example, progress 3 against an amount
				// of 5 gives false, whatever the later tasks hold.
				if (protoQuestTask.runtimeProgress < protoQuestTask.amount)
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Linear scan that returns the first group whose id equals groupID, so with duplicate ids the
	/// earlier entry wins. Returns null when nothing matches.
	/// </summary>
	public ProtoQuestGroup GetRewardGroup(string groupID)
	{
		ProtoQuestGroup[] array = rewardGroups;
		foreach (ProtoQuestGroup protoQuestGroup in array)
		{
			// String == compares by value. A null groupID therefore matches a group whose id is
			// null.
			if (protoQuestGroup.id == groupID)
			{
				return protoQuestGroup;
			}
		}
		return null;
	}

	/// <summary>
	/// Same scan as GetRewardGroup, keyed on shortKey instead of id.
	/// </summary>
	public ProtoQuestGroup GetRewardGroupByShortKey(string shortKey)
	{
		ProtoQuestGroup[] array = rewardGroups;
		foreach (ProtoQuestGroup protoQuestGroup in array)
		{
			if (protoQuestGroup.shortKey == shortKey)
			{
				return protoQuestGroup;
			}
		}
		return null;
	}

	/// <summary>
	/// Searches rewards, not rewardGroups, and returns the first reward whose groupId equals
	/// groupID. Passing the same string given to GetRewardGroup pairs a group with its first
	/// reward. Returns null when nothing matches.
	/// </summary>
	public ProtoQuestReward GetFirstGroupReward(string groupID)
	{
		ProtoQuestReward[] array = rewards;
		foreach (ProtoQuestReward protoQuestReward in array)
		{
			if (protoQuestReward.groupId == groupID)
			{
				return protoQuestReward;
			}
		}
		return null;
	}
}
