using UnityEngine;

/// <summary>
/// Plays one of its clips, picked at random, on an animation player every MinSeconds to MaxSeconds
/// (game time) while enabled.
/// </summary>
public class AnimationRandomizer : MonoBehaviour
{
	public string[] Animations = new string[0];
	public float MinSeconds = 3f;
	public float MaxSeconds = 8f;

	private AnimationPlayer _player;
	private float _nextAt;

	public void Setup(AnimationPlayer player)
	{
		_player = player;
		_nextAt = Time.time;
	}

	private void Update()
	{
		if (_player == null || Animations.Length == 0 || Time.time < _nextAt)
		{
			return;
		}
		_player.CrossFade(Animations[Random.Range(0, Animations.Length)], true);
		_nextAt = Time.time + Random.Range(MinSeconds, MaxSeconds);
	}
}
