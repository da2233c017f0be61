/*
 * Defines a quest as protobuf data plus runtime bookkeeping. Its fields cover timing expressions,
 * tasks, dialogs, icons, rewards and start or complete actions, with validator attributes on some
 * of them. Fields without ProtoMember carry state that is not serialized. A few helpers check task
 * completion and find reward groups or rewards by linear scans over the arrays.
 */
using ProtoBuf;
using System.Collections.Generic;
using UnityEngine;

[ProtoContract]
[ProtoQuestValidator]
public class ProtoQuest : ProtoData
{
	[ProtoMember(2)]
	public bool visible;

	[ProtoMember(3)]
	public ProtoExpression requirements;

	/// <summary>
	/// Marked for validation as an id reference to another ProtoQuest.
	/// </summary>
	[ProtoIdReferenceValidator(typeof(ProtoQuest), false, null), ProtoMember(4)]
	public string spawnsFrom;

	[ProtoMember(5)]
	public string questLine;

	[ProtoMember(8)]
	public int durationSeconds;

	[ProtoMember(9)]
	public ProtoExpression startAfter;

	[ProtoMember(10)]
	public ProtoExpression startBy;

	[ProtoMember(11)]
	public ProtoExpression finishBy;

	/// <summary>
	/// AreTasksComplete compares each task's runtimeProgress against its amount.
	/// </summary>
	[ProtoMember(12)]
	public ProtoQuestTask[] tasks;

	[ProtoMember(14)]
	public bool showIntroDialog;

	[ProtoMember(15), ResourcePathValidator]
	public string introDialog;

	[ProtoMember(16), ResourcePathValidator]
	public string progressDialog;

	[ProtoMember(17), ResourcePathValidator]
	public string completeDialog;

	[ProtoMember(18), ResourcePathValidator]
	public string expiringDialog;

	[ProtoMember(19), ResourcePathValidator]
	public string expiredDialog;

	[ProtoMember(23), IconReferenceValidator]
	public string questIcon;

	[ProtoMember(25)]
	public string giverName;

	[ProtoMember(26)]
	public bool autoStart;

	[ProtoMember(27)]
	public bool autoSpawn;

	[ProtoMember(28)]
	public SVProtoAction[] onStartActions;

	[ProtoMember(29)]
	public SVProtoAction[] onCompleteActions;

	[ProtoMember(30)]
	public bool autoComplete;

	[ProtoMember(31)]
	public string giverIntroAnimation;

	[ProtoMember(32)]
	public string giverProgressAnimation;

	[ProtoMember(33)]
	public string giverCompletionAnimation;

	[ProtoMember(34)]
	public string completeSoundId;

	[ProtoMember(35)]
	public ProtoQuestReward[] rewards;

	[ProtoMember(37), IconReferenceValidator]
	public string timerIcon;

	[ProtoMember(38), IconReferenceValidator]
	public string questLogCellBackground;

	[ProtoMember(39)]
	public ProtoQuestGroup[] rewardGroups;

	[ProtoMember(41)]
	public ProtoExpression showInUI;

	[ProtoMember(42)]
	public bool showQuestHudTimer;

	[ProtoMember(43)]
	public bool autoPopExpiring;

	[ProtoMember(44)]
	public bool autoPopExpired;

	[ProtoMember(45)]
	public bool inheritStartTime;

	[ProtoMember(46)]
	public float questLogCellBGScaleOverride;

	[ProtoMember(47)]
	public bool isFTUE;

	[ProtoMember(48)]
	public bool invisibleAutoComplete;

	[ProtoMember(49)]
	public bool expireSilently;

	[ProtoMember(50)]
	public bool markCompleteOnExpire;

	[ProtoMember(51)]
	public int logPriority;

	[ProtoMember(52)]
	public string rewardIconOverride;

	[ProtoMember(53)]
	public string rewardTextOverride;

	[ProtoMember(54)]
	public bool resetTimerOnFirstSight;

	[ProtoMember(55)]
	public bool showAfterCompleteUntilExpire;

	[ProtoMember(56)]
	public bool isStoryMoment;

	[ProtoMember(57)]
	public string questLogCellPrefab;

	[ProtoMember(58)]
	public bool consumeTaskItems;

	[ProtoMember(59)]
	public ProtoExpression autoCompleteExpression;

	[ProtoMember(60)]
	public ProtoExpression progressPhasePoints;

	/// <summary>
	/// These members have no ProtoMember attribute, so protobuf-net neither writes nor reads them.
	/// They live only in memory and start at their defaults after deserialization.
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

	public List<KeyValuePair<string, int>> lastGrantedRewards;

	public bool isDynamic;

	public SVActionSequence onStartActionSequence;

	public SVActionSequence onCompleteActionSequence;

	public ProtoQuest()
	{
		// Empty arrays let the lookup methods below loop zero times instead of throwing, since
		// they index the arrays without a null check.
		this.tasks = new ProtoQuestTask[0];
		this.rewards = new ProtoQuestReward[0];
		this.rewardGroups = new ProtoQuestGroup[0];
		// Both action sequences start null, and nothing in this class builds them.
		this.onStartActionSequence = null;
		this.onCompleteActionSequence = null;
	}

	public override string ToString()
	{
		// Joins the id, state and start time with " : ". For example, id "q1" with start time 1700
		// gives "q1 : <state> : 1700".
		return string.Format("{0} : {1} : {2}", base.id, this.runtimeState, this.runtimeStartTime);
	}

	public ProtoQuestTask[] getTasks()
	{
		// Returns the same array instance the quest holds, so a caller that changes its elements
		// changes the quest's tasks.
		return this.tasks;
	}

	public bool AreTasksComplete()
	{
		// When tasks is null, or when it is empty, the loop finds no failing task and the method
		// returns true.
		if (this.tasks != null)
		{
			ProtoQuestTask[] array = this.tasks;
			for (int i = 0; i < array.Length; i++)
			{
				ProtoQuestTask protoQuestTask = array[i];
				// Each task needs progress of at least its amount. Tasks at 3/5 and 5/5 return
				// false on the first one, while a task at 6/5 still counts as done.
				if (protoQuestTask.runtimeProgress < protoQuestTask.amount)
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Looks at the groups in array order and returns the first one whose id equals groupID, using
	/// ordinal string equality. If two groups share an id, the later one is never found, and when
	/// nothing matches the result is null.
	/// </summary>
	public ProtoQuestGroup GetRewardGroup(string groupID)
	{
		ProtoQuestGroup[] array = this.rewardGroups;
		for (int i = 0; i < array.Length; i++)
		{
			ProtoQuestGroup protoQuestGroup = array[i];
			if (protoQuestGroup.id == groupID)
			{
				return protoQuestGroup;
			}
		}
		return null;
	}

	/// <summary>
	/// Scans the same way as GetRewardGroup, matching shortKey instead of id.
	/// </summary>
	public ProtoQuestGroup GetRewardGroupByShortKey(string shortKey)
	{
		ProtoQuestGroup[] array = this.rewardGroups;
		for (int i = 0; i < array.Length; i++)
		{
			ProtoQuestGroup protoQuestGroup = array[i];
			if (protoQuestGroup.shortKey == shortKey)
			{
				return protoQuestGroup;
			}
		}
		return null;
	}

	/// <summary>
	/// Scans the rewards array, not rewardGroups, and returns the first reward whose groupId
	/// matches, or null when none does.
	/// </summary>
	public ProtoQuestReward GetFirstGroupReward(string groupID)
	{
		ProtoQuestReward[] array = this.rewards;
		for (int i = 0; i < array.Length; i++)
		{
			ProtoQuestReward protoQuestReward = array[i];
			if (protoQuestReward.groupId == groupID)
			{
				return protoQuestReward;
			}
		}
		return null;
	}
}
