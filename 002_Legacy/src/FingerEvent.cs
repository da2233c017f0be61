using UnityEngine;

/// <summary>
/// Raw finger event such as touch down, etc.
/// </summary>
public class FingerEvent
{
	/// <summary>
	/// Setters are internal, so only code in this assembly fills in an event; outside callers see
	/// it as read-only.
	/// </summary>
	private FingerEventDetector detector;
	private string name = string.Empty;
	private FingerGestures.Finger finger;
	private GameObject selection;
	private RaycastHit hit = new RaycastHit();

	public FingerEvent()
	{
	}

	/// <summary>
	/// Name of the event
	/// </summary>
	public string Name
	{
		get { return name; }
		internal set { name = value; }
	}

	/// <summary>
	/// The detector which created this event instance
	/// </summary>
	public FingerEventDetector Detector
	{
		get { return detector; }
		internal set { detector = value; }
	}

	/// <summary>
	/// Finger that triggered the event
	/// </summary>
	public FingerGestures.Finger Finger
	{
		get { return finger; }
		internal set { finger = value; }
	}

	/// <summary>
	/// Position of the finger on the screen.
	/// </summary>
	public virtual Vector2 Position
	{
		get
		{
			return finger.Position;
		}

		// The base class reads Position from the finger, so setting it throws. A subclass that
		// overrides Position may store its own value.
		internal set { throw new System.NotSupportedException("Setting position is not supported on " + this.GetType()); }
	}

	/// <summary>
	/// The selected object below the finger, if any
	/// </summary>
	public GameObject Selection
	{
		get { return selection; }
		internal set { selection = value; }
	}

	/// <summary>
	/// Raycast hit result against the touched object. Only valid when Selection is not null.
	/// </summary>
	public RaycastHit Hit
	{
		get { return hit; }
		internal set { hit = value; }
	}
}
