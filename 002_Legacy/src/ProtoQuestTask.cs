/*
 * Serialized quest task. Its tagged members describe the goal, and its untagged fields, such as
 * runtimeProgress, hold per-session state that ProtoQuest checks against amount.
 */
using ProtoBuf;

[ProtoContract]
public class ProtoQuestTask
{
	[ProtoMember(1, IsRequired = false)]
	public string id;

	[ProtoMember(2, IsRequired = false)]
	public string quest;

	[ProtoMember(3, IsRequired = false)]
	public QuestTaskType type;

	[ProtoMember(4, IsRequired = false)]
	public string subtype;

	[ProtoMember(5, IsRequired = false)]
	public string param;

	[ProtoMember(14, IsRequired = false)]
	public string param2;

	/// <summary>
	/// The target that AreTasksComplete compares runtimeProgress against. A value of 0 or less
	/// counts as already met.
	/// </summary>
	[ProtoMember(6, IsRequired = false)]
	public int amount;

	[ProtoMember(7, IsRequired = false)]
	public bool history;

	[ProtoMember(10, IsRequired = false)]
	[IconReferenceValidator]
	public string icon;

	[ProtoMember(13, IsRequired = false)]
	public int hardCash;

	[ProtoMember(16, IsRequired = false)]
	public int softCash;

	/// <summary>
	/// This and the fields below have no ProtoMember tag, so they are runtime-only and start at
	/// default values after loading.
	/// </summary>
	public int runtimeProgress;

	public string dynamicTaskId;

	public bool isDynamic;

	public float dynamicRewardValue;

	public int effectiveTimeToCreat;

	/// <summary>
	/// Both parameters default to null, so calling it with no arguments gives a task with no id or
	/// quest.
	/// </summary>
	public ProtoQuestTask(string id = null, string quest = null)
	{
		this.id = id;
		this.quest = quest;
	}

	public override string ToString()
	{
		// For example, id "t1" with a progress of 3 gives "t1 : 3".
		return id + " : " + runtimeProgress;
	}
}
