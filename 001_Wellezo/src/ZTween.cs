using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Tweens: a sequence runs its steps one after another (a group of tweens that run together, a
/// wait, a custom tween); a group's tweens each start after their delay and run for their duration
/// with their easing. Everything runs on the frame loop, from the first frame after it is made.
/// </summary>
public static class ZTween
{
	public enum Ease
	{
		Linear,
		EaseInQuad,
		EaseOutBack
	}

	/// <summary>The value between start and end at ratio (0 to 1) of the way.</summary>
	public delegate float EaseFunction(float start, float end, float ratio);

	public delegate object CustomGetter(GameObject go, object to);

	public delegate void CustomUpdater(GameObject go, object from, object to, EaseFunction ease, float ratio);

	private static Runner s_runner;

	public static Sequence CreateSequence(bool autoStart)
	{
		var sequence = new Sequence();
		if (autoStart)
		{
			sequence.Start();
		}
		return sequence;
	}

	/// <summary>A group that starts at once, on its own.</summary>
	public static Group CreateGroup()
	{
		Sequence sequence = CreateSequence(true);
		return sequence.AddGroup();
	}

	public static EaseFunction Function(Ease ease)
	{
		switch (ease)
		{
			case Ease.EaseInQuad: return (s, e, r) => s + (e - s) * r * r;
			case Ease.EaseOutBack: return (s, e, r) => s + (e - s) * (1f + 2.70158f * Mathf.Pow(r - 1f, 3f) + 1.70158f * Mathf.Pow(r - 1f, 2f));
			default: return (s, e, r) => s + (e - s) * r;
		}
	}

	private static void Run(Sequence sequence)
	{
		if (s_runner == null)
		{
			s_runner = new GameObject("ZTween").AddComponent<Runner>();
		}
		s_runner.Add(sequence);
	}

	private class Runner : MonoBehaviour
	{
		private readonly List<Sequence> _running = new List<Sequence>();

		public void Add(Sequence sequence)
		{
			if (!_running.Contains(sequence))
			{
				_running.Add(sequence);
			}
		}

		private void Update()
		{
			foreach (Sequence sequence in _running.ToArray())
			{
				if (!sequence.Step(Time.deltaTime))
				{
					_running.Remove(sequence);
				}
			}
		}
	}

	/// <summary>One eased change of an object over time.</summary>
	private class Tween
	{
		public GameObject Target;
		public float Delay;
		public float Duration;
		public EaseFunction Ease;
		public Func<object> From;
		public object To;
		public CustomUpdater Apply;
		public Action<object> OnComplete;
		public object Data;
		private object _from;
		private float _elapsed;

		/// <summary>Moves the tween on; says whether it is still running (a tween whose target is destroyed ends).</summary>
		public bool Step(float delta)
		{
			if (Target == null)
			{
				return false;
			}
			_elapsed += delta;
			if (_elapsed < Delay)
			{
				return true;
			}
			if (_from == null)
			{
				_from = From();
			}
			float ratio = Duration <= 0f ? 1f : Mathf.Clamp01((_elapsed - Delay) / Duration);
			Apply(Target, _from, To, Ease, ratio);
			if (ratio < 1f)
			{
				return true;
			}
			OnComplete?.Invoke(Data);
			return false;
		}
	}

	public class Group
	{
		private readonly List<Tween> _tweens = new List<Tween>();

		internal bool Step(float delta)
		{
			foreach (Tween tween in _tweens.ToArray())
			{
				if (!tween.Step(delta))
				{
					_tweens.Remove(tween);
				}
			}
			return _tweens.Count > 0;
		}

		private Group Add(GameObject go, float duration, Ease ease, float delay, Func<object> from, object to, CustomUpdater apply, Action<object> onComplete, object data)
		{
			_tweens.Add(new Tween { Target = go, Duration = duration, Ease = Function(ease), Delay = delay, From = from, To = to, Apply = apply, OnComplete = onComplete, Data = data });
			return this;
		}

		private static Vector3 Lerp(EaseFunction ease, Vector3 a, Vector3 b, float r)
		{
			return new Vector3(ease(a.x, b.x, r), ease(a.y, b.y, r), ease(a.z, b.z, r));
		}

		public Group MoveTo(GameObject go, Vector3 position, float duration, Ease ease, float delay = 0f, Action<object> onComplete = null, object data = null)
		{
			return Add(go, duration, ease, delay, () => go.transform.position, position, (g, f, t, e, r) => g.transform.position = Lerp(e, (Vector3)f, (Vector3)t, r), onComplete, data);
		}

		public Group LocalMoveTo(GameObject go, Vector3 position, float duration, Ease ease, float delay = 0f, Action<object> onComplete = null, object data = null)
		{
			return Add(go, duration, ease, delay, () => go.transform.localPosition, position, (g, f, t, e, r) => g.transform.localPosition = Lerp(e, (Vector3)f, (Vector3)t, r), onComplete, data);
		}

		public Group ScaleTo(GameObject go, Vector3 scale, float duration, Ease ease, float delay = 0f, Action<object> onComplete = null, object data = null)
		{
			return Add(go, duration, ease, delay, () => go.transform.localScale, scale, (g, f, t, e, r) => g.transform.localScale = Lerp(e, (Vector3)f, (Vector3)t, r), onComplete, data);
		}

		/// <summary>Fades every widget of the object to the alpha.</summary>
		public Group FadeTo(GameObject go, float alpha, float duration, Ease ease, float delay = 0f, Action<object> onComplete = null, object data = null)
		{
			Func<object> from = () =>
			{
				UIWidget widget = go.GetComponentInChildren<UIWidget>(true);
				return widget == null ? 1f : widget.alpha;
			};
			return Add(go, duration, ease, delay, from, alpha, (g, f, t, e, r) =>
			{
				foreach (UIWidget widget in g.GetComponentsInChildren<UIWidget>(true))
				{
					widget.alpha = e((float)f, (float)t, r);
				}
			}, onComplete, data);
		}

		/// <summary>Moves the object along the points of the path, from its position, in equal parts of the time.</summary>
		public Group PathTo(GameObject go, Vector3[] path, float duration, Ease ease, float delay = 0f, Action<object> onComplete = null, object data = null)
		{
			return Add(go, duration, ease, delay, () => go.transform.position, path, (g, f, t, e, r) =>
			{
				Vector3[] points = new[] { (Vector3)f }.Concat((Vector3[])t).ToArray();
				float along = e(0f, 1f, r) * (points.Length - 1);
				int leg = Mathf.Min(points.Length - 2, Mathf.FloorToInt(along));
				g.transform.position = Vector3.LerpUnclamped(points[leg], points[leg + 1], along - leg);
			}, onComplete, data);
		}

		internal Group Custom(GameObject go, object to, float duration, CustomGetter getFrom, CustomUpdater update)
		{
			return Add(go, duration, Ease.Linear, 0f, () => getFrom(go, to), to, update, null, null);
		}
	}

	public class Sequence
	{
		private readonly List<Func<float, bool>> _steps = new List<Func<float, bool>>();
		private bool _started;

		public void Start()
		{
			_started = true;
			Run(this);
		}

		/// <summary>Drops every step not yet done.</summary>
		public void Reset()
		{
			_steps.Clear();
		}

		public Group AddGroup()
		{
			var group = new Group();
			_steps.Add(group.Step);
			if (_started)
			{
				Run(this);
			}
			return group;
		}

		public Sequence MoveTo(GameObject go, Vector3 position, float duration, Ease ease)
		{
			AddGroup().MoveTo(go, position, duration, ease);
			return this;
		}

		/// <summary>Waits the seconds after the steps before, then calls onDone with the data.</summary>
		public Sequence WaitFor(float seconds, Action<object> onDone, object data = null)
		{
			float waited = 0f;
			_steps.Add(delta =>
			{
				waited += delta;
				if (waited < seconds)
				{
					return true;
				}
				onDone?.Invoke(data);
				return false;
			});
			if (_started)
			{
				Run(this);
			}
			return this;
		}

		/// <summary>Tweens any value: getFrom gives the start, update applies each eased step.</summary>
		public Sequence Custom(GameObject go, object to, float duration, CustomGetter getFrom, CustomUpdater update)
		{
			AddGroup().Custom(go, to, duration, getFrom, update);
			return this;
		}

		/// <summary>Runs the current step; says whether steps remain.</summary>
		internal bool Step(float delta)
		{
			while (_steps.Count > 0)
			{
				if (_steps[0](delta))
				{
					return true;
				}
				_steps.RemoveAt(0);
				delta = 0f;
			}
			return false;
		}
	}
}

/// <summary>The easing a tween is set up with in the scene.</summary>
public enum EaseType
{
	Linear,
	EaseInQuad,
	EaseOutBack
}

public static class EaseTypeExtensions
{
	public static ZTween.Ease Convert(this EaseType easeType)
	{
		return (ZTween.Ease)Enum.Parse(typeof(ZTween.Ease), easeType.ToString());
	}
}
