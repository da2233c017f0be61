using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs a list of scripted actions in order. Each action's controller is the
/// SVProtoActionController subclass that its actionType names. A blocking action holds the
/// sequence until it completes; a non-blocking one runs alongside the actions after it. The
/// sequence is complete when every action is.
/// </summary>
public class SVActionSequence
{
	private readonly List<SVProtoActionController> _controllers;
	private readonly List<SVProtoActionController> _running = new List<SVProtoActionController>();
	private int _next;

	public SVActionSequence(string name, SVProtoAction[] actions)
	{
		Name = name;
		_controllers = (actions ?? new SVProtoAction[0]).Select(CreateController).Where(c => c != null).ToList();
	}

	public string Name { get; private set; }

	public bool IsComplete { get; private set; }

	public IEnumerable<SVProtoActionController> Controllers { get { return _controllers; } }

	/// <summary>
	/// Makes the controller that the action's actionType names, or null (with an error logged)
	/// when no such action exists.
	/// </summary>
	public static SVProtoActionController CreateController(SVProtoAction data)
	{
		Type type = typeof(SVProtoActionController).Assembly.GetType(data.actionType ?? string.Empty);
		if (type == null || !typeof(SVProtoActionController).IsAssignableFrom(type))
		{
			Debug.LogError("SVActionSequence: no action named " + data.actionType);
			return null;
		}
		return (SVProtoActionController)Activator.CreateInstance(type, data);
	}

	/// <summary>
	/// Updates the running actions, then starts the next ones while no blocking action is running.
	/// </summary>
	public void Update()
	{
		if (IsComplete)
		{
			return;
		}
		foreach (SVProtoActionController running in _running.ToList())
		{
			if (!running.IsComplete())
			{
				running.Update();
			}
		}
		_running.RemoveAll(c => c.IsComplete());
		while (_next < _controllers.Count && !_running.Any(c => c.Blocking))
		{
			SVProtoActionController next = _controllers[_next++];
			Debug.Log(string.Format("[Actions] {0}: {1}", Name, next.GetType().Name));
			next.Sequence = this;
			next.Start();
			if (!next.IsComplete())
			{
				_running.Add(next);
			}
		}
		IsComplete = _next >= _controllers.Count && _running.Count == 0;
	}

	/// <summary>Starts the sequence again from its first action.</summary>
	public SVActionSequence Restart()
	{
		foreach (SVProtoActionController controller in _controllers)
		{
			controller.Restart();
		}
		_running.Clear();
		_next = 0;
		IsComplete = false;
		return this;
	}
}
