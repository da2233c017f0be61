using UnityEngine;

/// <summary>
/// Plays on an animation player the clip of its object's mill stage: IdleAnimation while idle,
/// ActiveAnimation while working, DoneAnimation once done (a clip left empty plays nothing).
/// </summary>
public class AnimStageController : MonoBehaviour
{
	public string IdleAnimation;
	public string ActiveAnimation;
	public string DoneAnimation;

	private AnimationPlayer _player;
	private MillStageState? _shown;

	public void Setup(AnimationPlayer player)
	{
		_player = player;
		_shown = null;
	}

	private void Update()
	{
		MillStage stage = GetComponentInParent<MillStage>();
		if (_player == null || stage == null || stage.State == _shown)
		{
			return;
		}
		_shown = stage.State;
		string clip = _shown == MillStageState.Active ? ActiveAnimation : _shown == MillStageState.Done ? DoneAnimation : IdleAnimation;
		if (!string.IsNullOrEmpty(clip))
		{
			_player.CrossFade(clip, false);
		}
	}
}
