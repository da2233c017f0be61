using System;

/// <summary>
/// The tutorial's forced flow: once a phase is forced, the player must make that gesture (a drag of
/// a tool) on the named object. When the gesture on it ends, done or ended early (ToolFlow tells
/// which), the flow ends and its callback runs once.
/// </summary>
public class ForcedQuestFlowState
{
	private static ForcedQuestFlowState s_active;

	/// <summary>Runs once when the forced gesture ends.</summary>
	public static Action callback;

	private string _phase;
	private string _target;

	/// <summary>Enters the forced flow (keeping the one already active) and gives it.</summary>
	public static ForcedQuestFlowState activateState()
	{
		if (s_active == null)
		{
			s_active = new ForcedQuestFlowState();
		}
		return s_active;
	}

	/// <summary>Forces the gesture (phase) on the object named target; step numbers the forced steps.</summary>
	public void forcePhase(string phase, string target, int step)
	{
		_phase = phase;
		_target = target;
	}

	/// <summary>
	/// The gesture on the object ended, done or not: when it is the forced one, the flow ends and its
	/// callback runs.
	/// </summary>
	public static void GestureEnded(string phase, string target, bool done)
	{
		if (s_active == null || s_active._phase != phase || s_active._target != target)
		{
			return;
		}
		s_active = null;
		ToolFlow.onPrematureToolEnd = !done;
		Action finished = callback;
		callback = null;
		if (finished != null)
		{
			finished();
		}
	}
}
