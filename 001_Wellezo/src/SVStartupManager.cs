using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the managers' startup coroutines before the game counts as loaded. Each initializer is
/// registered with the types of the components whose initializers must finish first; an
/// initializer runs once none of those is still waiting.
/// </summary>
public static class SVStartupManager
{
	private class Initializer
	{
		public SVInitializerCoroutine Coroutine;
		public Type Owner;
		public Type[] Dependencies;
	}

	private static readonly List<Initializer> s_waiting = new List<Initializer>();

	/// <summary>The types whose initializers have run, in the order they ran.</summary>
	public static readonly List<Type> Completed = new List<Type>();

	public static void AddInitializer(SVInitializerCoroutine initializer, params object[] dependencies)
	{
		s_waiting.Add(new Initializer
		{
			Coroutine = initializer,
			Owner = initializer.Method.DeclaringType,
			Dependencies = dependencies.OfType<Type>().ToArray()
		});
	}

	/// <summary>
	/// Runs every waiting initializer, each after those it depends on, including any that are
	/// added while they run.
	/// </summary>
	public static IEnumerator RunInitializers()
	{
		Completed.Clear();
		while (s_waiting.Count > 0)
		{
			Initializer next = s_waiting.FirstOrDefault(IsReady);
			if (next == null)
			{
				next = s_waiting[0];
				Debug.LogError("SVStartupManager: initializers wait on each other; running " + next.Owner.Name + " first");
			}
			s_waiting.Remove(next);
			yield return next.Coroutine();
			Completed.Add(next.Owner);
		}
	}

	private static bool IsReady(Initializer initializer)
	{
		return initializer.Dependencies.All(dependency => !s_waiting.Any(other => other != initializer && dependency.IsAssignableFrom(other.Owner)));
	}
}
