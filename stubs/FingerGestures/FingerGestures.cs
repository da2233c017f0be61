// Stand-in for the FingerGestures library (a Unity touch-gesture plug-in that no registry serves):
// the finger tracker. Part of that library's files are in the game's tree (GestureRecognitionState,
// DiscreteGesture, FingerEvent, the discrete and continuous recognizers), so this folder is built into
// the game's assembly (Game.csproj), not into Stubs. Each frame it reads the engine's Input touches
// into its fingers, raises finger down and up, and then runs the gesture recognizers.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public const int MaxFingers = 2;

	private readonly Finger[] _fingers = { new Finger(0), new Finger(1) };
	private readonly List<Action> _recognizers = new List<Action>();

	public static FingerGestures Instance { get; private set; }

	public static event Action<Finger> OnFingerDown;
	public static event Action<Finger> OnFingerUp;

	public static Finger GetFinger(int index)
	{
		return Instance == null ? null : Instance._fingers[index];
	}

	/// <summary>A finger of the touch screen: where it is, where it went down, and whether it is down.</summary>
	public class Finger
	{
		public Finger(int index) { Index = index; }

		public int Index { get; private set; }
		public bool IsDown { get; internal set; }
		public bool WasDown { get; internal set; }
		public Vector2 Position { get; internal set; }
		public Vector2 StartPosition { get; internal set; }
		public Vector2 PreviousPosition { get; internal set; }
		public float DistanceFromStart { get { return Vector2.Distance(Position, StartPosition); } }
	}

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

	internal void Register(Action update)
	{
		_recognizers.Add(update);
	}

	private void Update()
	{
		Touch[] touches = Input.touches;
		foreach (Finger finger in _fingers)
		{
			finger.WasDown = finger.IsDown;
			finger.PreviousPosition = finger.Position;
			int at = Array.FindIndex(touches, t => t.fingerId == finger.Index);
			finger.IsDown = at >= 0 && touches[at].phase != TouchPhase.Ended && touches[at].phase != TouchPhase.Canceled;
			if (at >= 0)
			{
				finger.Position = touches[at].position;
			}
			if (finger.IsDown && !finger.WasDown)
			{
				finger.StartPosition = finger.PreviousPosition = finger.Position;
				OnFingerDown?.Invoke(finger);
			}
			else if (!finger.IsDown && finger.WasDown)
			{
				OnFingerUp?.Invoke(finger);
			}
		}
		foreach (Action update in _recognizers)
		{
			update();
		}
	}
}
