/*
 * Defines quest actions built from an SVProtoAction's string params. One drives a tool interaction
 * on a land expansion or a named scene object. Two open reward messages through
 * Connect4EventV2Manager, and one waits until DialogManager has no queued dialogs. The tool action
 * hands completion to a ForcedQuestFlowState callback, and the wait action rechecks on each
 * Update. Every ForceComplete override here calls the base first and then acts only if the action
 * has started.
 */
using UnityEngine;
using System;

using Legacy.Wellezo.Common;
using Legacy.Wellezo.Core.Util;
using Legacy.Wellezo.Dravalin.ZLocalization;

[System.Reflection.Obfuscation(Exclude = true)]
[UnityEngine.Scripting.Preserve(AllMembers = true)]
public class ForceUseToolAction : SVProtoActionController
{
	/// <summary>
	/// Set in Start from whichever controller matches the target. It stays null if Start returned
	/// early, and ForceComplete then skips DoInteraction.
	/// </summary>
	private ToolInteractionWindow _toolpick;
	public string itemName;
	
	public ForceUseToolAction(SVProtoAction data) : base(data)
	{
		this.itemName = data.param1;
	}
	
	public override void Start()
	{
		// Land expansions are checked first, so a name matching one is handled as an expansion
		// even if a scene object has the same name.
		ProtoLandExpansion landExpansion = LandExpansionManager.Instance.GetLandExpansion(this.itemName);
		if (landExpansion != null)
		{
			LandExpansionManager instance = LandExpansionManager.Instance;
			ProtoLandExpansion proto = instance.GetLandExpansion(this.itemName);
			if (instance != null && proto != null)
			{
				instance.HighlightPollution(itemName);
				instance.OnTapWorld(proto);
			}
			this._toolpick = GloomVacuumController.Instance.ToolUI;
		}
		else
		{
			GameObject gameObject = GameActionUtils.FindObjectByName(this.itemName);
			if (gameObject)
			{
				SVTouchDelegate component = gameObject.GetComponent<SVTouchDelegate>();
				if (component)
				{
					// Simulates a tap with an SVTapEvent built from null, so the object's own
					// touch handling runs before the tool UI is read.
					component.OnTouch(new SVTapEvent(null));
				}
			}
			else
			{
				// Returning here leaves _isComplete false and _toolpick null, so the action cannot
				// finish by itself.
				GameProtoActions.LogError("ForceUseToolAction could not find target game object: " + this.itemName);
				return;
			}
			this._toolpick = ToolInteractController.Instance.ToolUI;
		}
		if (this._toolpick == null)
		{
			GameProtoActions.LogError("ForceUseToolAction tool pick is not present: " + this.itemName);
			return;
		}
		ForcedQuestFlowState forcedQuestFlowState = ForcedQuestFlowState.activateState();
		// Forces a drag phase on the tool UI's GameObject, looked up by its name. From here on,
		// completion comes from the callback, not from Start.
		forcedQuestFlowState.forcePhase("drag", this._toolpick.gameObject.name, 0);
		// The callback is a static field on ForcedQuestFlowState, so any later assignment replaces
		// this action's onFinish.
		ForcedQuestFlowState.callback = new Action(this.onFinish);
	}
	
	private void onFinish()
	{
		// If the tool use ended early, the sequence is restarted and the returned sequence stored
		// instead of completing, so the step plays again.
		if (ToolFlow.onPrematureToolEnd)
		{
			this.Sequence = this.Sequence.Restart();
			return;
		}
		this._isComplete = true;
	}
	
	public override void ForceComplete()
	{
		base.ForceComplete();
		if (this._hasStarted && this._toolpick != null)
		{
			this._toolpick.DoInteraction();
		}
	}
}

[System.Reflection.Obfuscation(Exclude = true)]
[UnityEngine.Scripting.Preserve(AllMembers = true)]
public class OpenMainConnectRewardMOTD : SVProtoActionController
{
    public OpenMainConnectRewardMOTD(SVProtoAction data) : base(data)
	{
	}
	
	public override void Start()
	{
        Connect4EventV2Manager.Instance.OpenConnectRewardMOTD();
        this._isComplete = true;
	}
	
	public override void ForceComplete()
	{
		base.ForceComplete();
		if (this.HasStarted)
		{
            Connect4EventV2Manager.Instance.OpenConnectRewardMOTD();
            this._isComplete = true;
		}
	}
}

[System.Reflection.Obfuscation(Exclude = true)]
[UnityEngine.Scripting.Preserve(AllMembers = true)]
public class OpenSubRewardConnectRewardMOTD : SVProtoActionController
{
    public int NumofChestWon;

    public OpenSubRewardConnectRewardMOTD(SVProtoAction data)
        : base(data)
    {
        // TryParse leaves NumofChestWon at 0 when param1 is missing or not an integer; for example
        // "abc" gives 0.
        int.TryParse(data.param1, out NumofChestWon);
    }

    public override void Start()
    {
        // The loot-click flag is reset before the reward dialog opens, whereas ForceComplete
        // leaves it as it is.
        Connect4EventV2Manager.isClickedLootCompleted = false;
        Connect4EventV2Manager.Instance.LastWonReward = NumofChestWon;        
        SVUIManager.Instance.OpenDialogByName("UI-Prefabs-F2M/Bingo_EndOfRound_Reward");       
        this._isComplete = true;
    }

    public override void ForceComplete()
    {
        base.ForceComplete();
        if (this.HasStarted)
        {
            Connect4EventV2Manager.Instance.LastWonReward = NumofChestWon;
            SVUIManager.Instance.OpenDialogByName("UI-Prefabs-F2M/Bingo_EndOfRound_Reward");            
            this._isComplete = true;
        }
    }
}

[System.Reflection.Obfuscation(Exclude = true)]
[UnityEngine.Scripting.Preserve(AllMembers=true)]
public class WaitForAllDialogsClosedAction : SVProtoActionController
{
	
	public WaitForAllDialogsClosedAction (SVProtoAction data) : base (data)
	{
	}

	public override void Start()
	{
		Update ();
	}

	public override void Update ()
	{
		base.Update ();
		// Start calls this at once, so the action can finish in the same frame when nothing is
		// queued.
		this._isComplete = (!DialogManager.Instance.AnyQueuedDialogs());
	}

	public override void ForceComplete()
	{
		base.ForceComplete();
		if (this.HasStarted)
		{
			SVUIManager.Instance.CloseAllDialogs();
		}
	}
}
