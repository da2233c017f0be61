/// <summary>Runs the cruise's intro tutorial quest; once it is complete (or there is none) the cruise is active.</summary>
public class CruiseShipIntroFTUEState : CruiseShipStateBase
{
	public override bool IsActiveForMeState { get { return true; } }

	public override bool IsActiveForAllState { get { return true; } }

	protected override void DoEntering()
	{
		string ftue = _context.MyData == null ? null : _context.MyData.introFtueId;
		ProtoQuest quest = string.IsNullOrEmpty(ftue) || SVQuestManager.Instance == null ? null : SVQuestManager.Instance.GetQuest(ftue);
		if (quest == null || SVQuestManager.isQuestCompleted(ftue))
		{
			_machine.Trigger(CruiseShipTrigger.Activate);
			return;
		}
		SVEngineNotifications.QuestEvent += OnQuestEvent;
		SVQuestManager.Instance.StartQuest(quest, false);
	}

	protected override void DoExiting()
	{
		SVEngineNotifications.QuestEvent -= OnQuestEvent;
		base.DoExiting();
	}

	private void OnQuestEvent(string questId, SVQuestEventType eventType)
	{
		if (_context.MyData != null && questId == _context.MyData.introFtueId && eventType == SVQuestEventType.COMPLETE)
		{
			_machine.Trigger(CruiseShipTrigger.Activate);
		}
	}
}
