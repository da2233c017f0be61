// Stand-in for the Unity engine's player loop: the host's part that the engine would run. Each frame
// advances Time by a fixed step, calls Start before a behaviour's first Update, then Update, Invoke
// callbacks, coroutines and LateUpdate, and last destroys what was destroyed during the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public const float FrameStep = 1f / 30f;

		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float time)> s_destroys = new List<(Object, float)>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static readonly System.Collections.Concurrent.ConcurrentQueue<Action> s_posted = new System.Collections.Concurrent.ConcurrentQueue<Action>();

		class InvokeEntry
		{
			public MonoBehaviour Owner;
			public string Method;
			public float Time;
			public float Repeat;
		}

		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			Time.Advance(FrameStep);
			Action posted;
			while (s_posted.TryDequeue(out posted)) posted();
			List<MonoBehaviour> live = s_behaviours.ToList();
			foreach (MonoBehaviour mb in live)
				if (Runs(mb) && !mb.Started) mb.RunStart();
			foreach (MonoBehaviour mb in live)
				if (Runs(mb) && mb.Started) mb.CallMessage("Update");
			RunInvokes();
			foreach (Coroutine co in s_coroutines.ToList())
				if (!co.Done && Ready(co)) Step(co);
			s_coroutines.RemoveAll(c => c.Done);
			foreach (MonoBehaviour mb in live)
				if (Runs(mb) && mb.Started) mb.CallMessage("LateUpdate");
			foreach (var d in s_destroys.Where(d => d.time <= Time.time).ToList())
			{
				s_destroys.Remove(d);
				Object.DestroyImmediate(d.obj);
			}
		}

		/// <summary>Runs the given number of frames.</summary>
		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		/// <summary>Runs frames until the condition holds or maxFrames have run; says whether it held.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Frame();
			}
			return condition();
		}

		/// <summary>Ends the game the way the engine does: every running behaviour gets OnApplicationQuit.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in s_behaviours.ToList())
				if (Runs(mb)) mb.CallMessage("OnApplicationQuit");
		}

		/// <summary>Destroys every object in the scene and sets the clock back, as a new scene would.</summary>
		public static void Reset()
		{
			foreach (GameObject go in GameObject.Roots()) Object.DestroyImmediate(go);
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_destroys.Clear();
			s_invokes.Clear();
			Input.Reset();
			Time.Restart();
			Input.SetTouches();
		}

		static bool Runs(MonoBehaviour mb) { return mb && mb.isActiveAndEnabled; }

		internal static void Register(MonoBehaviour mb)
		{
			if (!s_behaviours.Contains(mb)) s_behaviours.Add(mb);
		}

		internal static void Unregister(MonoBehaviour mb)
		{
			s_behaviours.Remove(mb);
			StopCoroutines(mb);
			CancelInvoke(mb, null);
		}

		/// <summary>Runs the action at the start of the next frame, on the thread that runs the frames.</summary>
		internal static void Post(Action action) { s_posted.Enqueue(action); }

		internal static void ScheduleDestroy(Object obj, float time) { s_destroys.Add((obj, time)); }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine(owner, routine);
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutine(Coroutine co)
		{
			if (co != null) co.Done = true;
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in s_coroutines.Where(c => ReferenceEquals(c.Owner, owner) && c.Root == routine)) co.Done = true;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_coroutines.Where(c => ReferenceEquals(c.Owner, owner))) co.Done = true;
		}

		static bool Ready(Coroutine co)
		{
			switch (co.Waiting)
			{
				case Coroutine inner: return inner.Done;
				case float until: return Time.time >= until;
				default: return true;
			}
		}

		static void Step(Coroutine co)
		{
			co.Waiting = null;
			while (!co.Done)
			{
				if (co.Stack.Count == 0)
				{
					co.Done = true;
					return;
				}
				IEnumerator top = co.Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					co.Done = true;
					return;
				}
				if (!more)
				{
					co.Stack.Pop();
					continue;
				}
				switch (top.Current)
				{
					case IEnumerator nested:
						co.Stack.Push(nested);
						continue;
					case Coroutine inner:
						co.Waiting = inner;
						return;
					case WaitForSeconds wait:
						co.Waiting = Time.time + wait.Seconds;
						return;
					case WaitForSecondsRealtime wait:
						co.Waiting = Time.time + wait.Seconds;
						return;
					default:
						return;
				}
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			s_invokes.Add(new InvokeEntry { Owner = owner, Method = method, Time = Time.time + time, Repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_invokes.RemoveAll(i => ReferenceEquals(i.Owner, owner) && (method == null || i.Method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return s_invokes.Any(i => ReferenceEquals(i.Owner, owner) && i.Method == method);
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry entry in s_invokes.Where(i => i.Time <= Time.time).ToList())
			{
				if (entry.Repeat > 0f) entry.Time += entry.Repeat;
				else s_invokes.Remove(entry);
				if (Runs(entry.Owner)) entry.Owner.CallMessage(entry.Method);
			}
		}
	}
}
