using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the scripted action sequences, one frame step each per frame, until they complete. In auto
/// mode every action completes by itself after about a second.
/// </summary>
public class SVActionManager : MonoBehaviour
{
	public static bool IsAutoMode;

	private readonly List<SVActionSequence> _sequences = new List<SVActionSequence>();

	public static SVActionManager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void Run(SVActionSequence sequence)
	{
		if (!_sequences.Contains(sequence))
		{
			_sequences.Add(sequence);
		}
	}

	public bool IsRunning(SVActionSequence sequence)
	{
		return _sequences.Contains(sequence);
	}

	private void Update()
	{
		foreach (SVActionSequence sequence in _sequences.ToArray())
		{
			sequence.Update();
		}
		_sequences.RemoveAll(s => s.IsComplete);
	}
}
