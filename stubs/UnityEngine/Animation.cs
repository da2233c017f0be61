// Stand-in for the Unity engine's legacy Animation component, its clips, states and events: clips
// are named entries with a length; playing one marks its state as playing. Nothing is animated.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float normalizedTime { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get { return clip == null ? 0f : clip.length; } }
		public WrapMode wrapMode { get; set; }
	}

	public sealed class AnimationEvent
	{
		public string stringParameter { get; set; }
		public float floatParameter { get; set; }
		public int intParameter { get; set; }
		public Object objectReferenceParameter { get; set; }
		public string functionName { get; set; }
		public float time { get; set; }
		public AnimationState animationState { get; set; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> _states = new List<AnimationState>();

		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }
		/// <summary>
		/// Nothing advances a state's time here, so a clip plays until Stop or another Play; in
		/// Unity a clip that does not loop stops after its length.
		/// </summary>
		public bool isPlaying { get { return _states.Any(s => s.enabled); } }

		public AnimationState this[string name] { get { return _states.FirstOrDefault(s => s.name == name); } }

		public void AddClip(AnimationClip newClip, string newName)
		{
			_states.RemoveAll(s => s.name == newName);
			_states.Add(new AnimationState { clip = newClip, name = newName, wrapMode = wrapMode });
		}

		public AnimationClip GetClip(string name) { return this[name]?.clip; }

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null) return false;
			Stop();
			state.enabled = true;
			state.time = 0f;
			return true;
		}

		/// <summary>
		/// Switches at once, where Unity fades over 0.3 seconds by default.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }

		public bool IsPlaying(string name) { return this[name] != null && this[name].enabled; }

		public void Stop()
		{
			foreach (AnimationState s in _states) s.enabled = false;
		}

		public void Stop(string name)
		{
			if (this[name] != null) this[name].enabled = false;
		}

		public IEnumerator GetEnumerator() { return _states.ToList().GetEnumerator(); }
	}
}
