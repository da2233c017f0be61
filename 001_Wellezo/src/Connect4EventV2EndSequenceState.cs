/*
 * Closing tutorial state. StartFTUE resets and restarts the quest named by endFTUEQuestId, and
 * finishing the tutorial triggers StartReward.
 */
using UnityEngine;

public class Connect4EventV2EndSequenceState : EventV2EndSequenceState<Connect4EventV2Manager.Trigger, Connect4EventV2Manager.EventContext>
{
	public Connect4EventV2EndSequenceState() : base()
	{
	}

	protected override void StartFTUE()
    {
        SVQuestManager.Instance.ResetQuest(GetFTUEQuestId());
        StartFTUE(GetFTUEQuestId());
    }

    /// <summary>
    /// As a side effect, this also closes the open main event dialog, and StartFTUE calls it twice.
    /// It returns null when no context or event proto is present.
    /// </summary>
    protected override string GetFTUEQuestId()
	{
        //Close out anything if needed
        EventV2_GEM_MainViewModel conn4UI = SVUIManager.Instance.GetOpenDialogByType<EventV2_GEM_MainViewModel>();
        if (conn4UI != null)
        {
            SVUIManager.Instance.CloseDialog(conn4UI.gameObject);
        }

		string questId = null;

		if(_context != null && _context.ProtoEventV2 != null)
		{
			questId = _context.ProtoEventV2.endFTUEQuestId;
		}

		return questId;
	}

	protected override void EndTutorial()
	{
		_machine.Trigger(Connect4EventV2Manager.Trigger.StartReward);
	}
}
