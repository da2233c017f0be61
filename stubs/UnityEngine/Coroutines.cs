// Stand-in for the Unity engine's coroutine types: the handle StartCoroutine returns and the
// instructions a coroutine yields (WaitForSeconds, WaitForEndOfFrame, WaitUntil, CustomYieldInstruction).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour Owner;
		internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
		internal readonly IEnumerator Root;
		internal object Waiting;
		internal bool Done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Owner = owner;
			Root = routine;
			Stack.Push(routine);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float Seconds;
		public WaitForSeconds(float seconds) { Seconds = seconds; }
	}

	/// <summary>
	/// A plain YieldInstruction here; in Unity WaitForSecondsRealtime is a CustomYieldInstruction.
	/// </summary>
	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal readonly float Seconds;
		public WaitForSecondsRealtime(float time) { Seconds = time; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> _predicate;
		public WaitUntil(Func<bool> predicate) { _predicate = predicate; }
		public override bool keepWaiting { get { return !_predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> _predicate;
		public WaitWhile(Func<bool> predicate) { _predicate = predicate; }
		public override bool keepWaiting { get { return _predicate(); } }
	}
}
