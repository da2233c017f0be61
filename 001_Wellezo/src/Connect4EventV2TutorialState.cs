/// <summary>
/// The Connect4 event's intro tutorial, played on the first board; the first phase starts when
/// its quest completes.
/// </summary>
public class Connect4EventV2TutorialState : EventV2TutorialState<Connect4EventV2Manager.Trigger, Connect4EventV2Manager.EventContext>
{
	protected override void EndTutorial()
	{
		_context.OfferSetManager.GetNextOfferSetPostFTUE();
		_machine.Trigger(Connect4EventV2Manager.Trigger.StartPhase);
	}
}
