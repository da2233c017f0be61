using UnityEngine;

/// <summary>
/// The tool that the player uses on a board object: it opens the tool's window over the target
/// (the host itself when none is given); using the tool pays its cost and hands the tool to the
/// host's IToolInteractDelegate. Closing it before a forced drag is done ends that drag early. A finger down, tap or ending gesture elsewhere closes it.
/// </summary>
public class ToolInteractController : MonoBehaviour, IGestureListener
{
	public GameObject UIPrefab;

	private ToolInteractionWindow _toolUI;

	public static ToolInteractController Instance { get; private set; }

	public ToolInteractionWindow ToolUI { get { return _toolUI; } }

	/// <summary>The object shown highlighted while its tool is open, or null.</summary>
	public GameObject HighlightedObject { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	public bool EnterInteractionMode(string toolItem, int cost, GameObject host, bool highlightHost, GameObject target)
	{
		if (_toolUI == null)
		{
			_toolUI = SVUIManager.Instance.CreateUIElement<ToolInteractionWindow>(UIPrefab);
		}
		_toolUI.Setup(toolItem, cost, host);
		SVUIFollowTarget follow = _toolUI.GetComponent<SVUIFollowTarget>();
		if (follow != null)
		{
			follow.Target = (target != null ? target : host).transform;
		}
		HighlightedObject = highlightHost ? host : null;
		return true;
	}

	public void EndInteractionMode()
	{
		if (_toolUI != null)
		{
			ForcedQuestFlowState.GestureEnded("drag", _toolUI.gameObject.name, false);
			Destroy(_toolUI.gameObject);
			_toolUI = null;
		}
		HighlightedObject = null;
	}

	public bool HandleGesture(SVGestureEvent gesture)
	{
		if (_toolUI == null)
		{
			return false;
		}
		if (gesture.Phase == GesturePhase.End || gesture is SVTapEvent || gesture is SVFingerDownEvent)
		{
			EndInteractionMode();
		}
		return _toolUI != null;
	}
}
