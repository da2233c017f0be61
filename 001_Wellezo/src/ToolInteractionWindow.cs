using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The window of a tool over its board object: the player presses the tool and drags it onto the
/// object, which uses it (DoInteraction): the tool's cost is paid and the tool handed to the
/// object's IToolInteractDelegate, which ends a forced drag onto this tool. Letting go closes the tool.
/// </summary>
public class ToolInteractionWindow : MonoBehaviour
{
	private string _toolItem;
	private int _cost;
	private GameObject _host;
	private bool _pressed;
	private Vector3 _prevPos;

	public string ToolItem { get { return _toolItem; } }

	public void Setup(string toolItem, int cost, GameObject host)
	{
		_toolItem = toolItem;
		_cost = cost;
		_host = host;
		gameObject.SetActive(true);
	}

	/// <summary>Uses the tool on the object when its cost can be paid; says whether the object took it.</summary>
	public bool DoInteraction()
	{
		IToolInteractDelegate interact = _host == null ? null : _host.GetComponent<IToolInteractDelegate>();
		if (interact == null || (_cost > 0 && !InventoryHelper.DeductRequirements(new[] { new KeyValuePair<string, int>(_toolItem, _cost) }, InventoryHelper.Currency, "tool_interact", 0)))
		{
			return false;
		}
		if (!interact.OnInteract(_toolItem))
		{
			return false;
		}
		ForcedQuestFlowState.GestureEnded("drag", gameObject.name, true);
		return true;
	}

	private void OnPress(bool pressed)
	{
		_pressed = pressed;
		_prevPos = transform.position;
		SVUIFollowTarget follow = GetComponent<SVUIFollowTarget>();
		if (follow != null)
		{
			follow.enabled = !pressed;
		}
		if (!pressed)
		{
			ToolInteractController.Instance.EndInteractionMode();
		}
	}

	private void Update()
	{
		if (!_pressed || _prevPos == transform.position || _host == null)
		{
			return;
		}
		_prevPos = transform.position;
		RaycastHit hit;
		Collider collider = _host.GetComponent<Collider>();
		if (collider != null && collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity) && DoInteraction())
		{
			_pressed = false;
			ToolInteractController.Instance.EndInteractionMode();
		}
	}
}
