using System;
using UnityEngine;

/// <summary>
/// A farm state that plays one of its clips (the one the object's FarmAnimData picks, else the
/// first) on the object's animation player, for the clip's length, with the data's props shown
/// meanwhile.
/// </summary>
public class FarmAnimState : FarmState
{
	/// <summary>An object shown while the animation plays.</summary>
	[Serializable]
	public class FarmAnimProp
	{
		public GameObject prop;
	}

	public string[] Animations = new string[0];

	public override void OnEnter(FarmStateParams stateParams, GameObject stateObject, GameObject target)
	{
		FarmAnimData data = stateObject.GetComponent<FarmAnimData>();
		string clip = Animations.Length == 0 ? null : Animations[data == null ? 0 : Mathf.Clamp(data.animIndex, 0, Animations.Length - 1)];
		Animation legacy = stateObject.GetComponentInChildren<Animation>();
		AnimationPlayer player = stateObject.GetComponent<AnimationPlayer>();
		if (clip == null || player == null || legacy == null || legacy[clip] == null)
		{
			stateParams.EndTime = Time.time;
			return;
		}
		player.CrossFade(clip, true);
		stateParams.EndTime = Time.time + legacy[clip].length;
		ShowProps(data, true);
	}

	public override bool IsPlaying(FarmStateParams stateParams, GameObject stateObject, GameObject target)
	{
		if (Time.time < stateParams.EndTime)
		{
			return true;
		}
		ShowProps(stateObject.GetComponent<FarmAnimData>(), false);
		return false;
	}

	private static void ShowProps(FarmAnimData data, bool show)
	{
		if (data == null)
		{
			return;
		}
		foreach (FarmAnimProp prop in data.animProps)
		{
			if (prop.prop != null)
			{
				prop.prop.SetActive(show);
			}
		}
	}
}
