using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The clearing tool of an obstacle: the player presses the tool and drags it onto the obstacles to
/// clear; each one it passes over has the tool used on it. While pressed it leaves the obstacle it
/// opened over to follow the finger; letting go closes the tool.
/// </summary>
public class ObstacleClearWindow : MonoBehaviour
{
	private HashSet<GameObject> _objectsToClear;
	private ProtoObstacles _data;
	private bool _pressed;
	private Vector3 _prevPos;

	public ProtoObstacles Data { get { return _data; } }

	public void Setup(GameObject targetObject, HashSet<GameObject> objectsToClear, ProtoObstacles data)
	{
		_objectsToClear = objectsToClear;
		_data = data;
		gameObject.SetActive(true);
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
			ObstacleDragController.Instance.EndInteractionMode();
		}
	}

	private void Update()
	{
		if (!_pressed || _prevPos == transform.position)
		{
			return;
		}
		_prevPos = transform.position;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		foreach (GameObject target in _objectsToClear)
		{
			RaycastHit hit;
			RemovableObstacle obstacle = target == null ? null : target.GetComponent<RemovableObstacle>();
			if (obstacle != null && target.GetComponent<Collider>().Raycast(ray, out hit, Mathf.Infinity))
			{
				obstacle.UseTool();
			}
		}
	}
}
