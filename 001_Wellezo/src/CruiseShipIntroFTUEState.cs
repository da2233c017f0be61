using System;

/// <summary>
/// After the intro animation the board ship opens the intro message; its button starts the
/// cruise's intro tutorial quest (or the V2 one), and once that is complete, or when the cruise
/// has none, the cruise is active.
/// </summary>
public class CruiseShipIntroFTUEState : CruiseShipStateBase
{
	private static event Action StartFtue;
	private static event Action StartV2Ftue;

	public override bool IsActiveForMeState { get { return true; } }

	public override bool IsActiveForAllState { get { return true; } }

	public static void RaiseStartFtue()
	{
		if (StartFtue != null)
		{
			StartFtue();
		}
	}

	public static void RaiseStartV2Ftue()
	{
		if (StartV2Ftue != null)
		{
			StartV2Ftue();
		}
	}

	protected override void DoEntering()
	{
		StartFtue += HandleStartFtue;
		StartV2Ftue += HandleStartV2Ftue;
		SVEngineNotifications.QuestEvent += OnQuestEvent;
		string ftue = _context.MyData == null ? null : _context.MyData.introFtueId;
		if (string.IsNullOrEmpty(ftue) || SVQuestManager.isQuestCompleted(ftue))
		{
			_machine.Trigger(CruiseShipTrigger.Activate);
		}
	}

	protected override void DoEnteringFromStorage()
	{
		DoEntering();
	}

	protected override void DoExiting()
	{
		StartFtue -= HandleStartFtue;
		StartV2Ftue -= HandleStartV2Ftue;
		SVEngineNotifications.QuestEvent -= OnQuestEvent;
		base.DoExiting();
	}

	private void HandleStartFtue()
	{
		StartQuest(_context.MyData.introFtueId);
	}

	private void HandleStartV2Ftue()
	{
		_manager.HasStartedCruiseV2 = true;
		StartQuest(CruiseShipManager.CRUISE_V2_FTUE);
	}

	/// <summary>Starts the tutorial quest; without its data the cruise goes active at once.</summary>
	private void StartQuest(string questId)
	{
		ProtoQuest quest = SVQuestManager.Instance == null ? null : SVQuestManager.Instance.GetQuest(questId);
		if (quest == null)
		{
			_machine.Trigger(CruiseShipTrigger.Activate);
			return;
		}
		SVQuestManager.Instance.StartQuest(quest, false);
	}

	private void OnQuestEvent(string questId, SVQuestEventType eventType)
	{
		if (eventType == SVQuestEventType.COMPLETE && (questId == _context.MyData.introFtueId || questId == CruiseShipManager.CRUISE_V2_FTUE))
		{
			_machine.Trigger(CruiseShipTrigger.Activate);
		}
	}
}
