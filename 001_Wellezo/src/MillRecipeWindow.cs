using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The recipe tool of a mill group: the player presses one of the recipes (SelectedRecipe) and drags
/// it over the group's mills; each idle mill it passes over starts that recipe. While pressed it
/// leaves the mill it opened over to follow the finger; letting go closes the tool.
/// </summary>
public class MillRecipeWindow : MonoBehaviour
{
	public int SelectedRecipe;

	private HashSet<GameObject> _mills;
	private ProtoMill _millData;
	private bool _pressed;
	private Vector3 _prevPos;

	public ProtoMill MillData { get { return _millData; } }

	public void Setup(GameObject targetObject, HashSet<GameObject> mills, ProtoMill millData)
	{
		_mills = mills;
		_millData = millData;
		SelectedRecipe = 0;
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
			MillRecipeDragController.Instance.EndInteractionMode();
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
		foreach (GameObject mill in _mills)
		{
			RaycastHit hit;
			MillStage stage = mill == null ? null : mill.GetComponent<MillStage>();
			if (stage != null && stage.State == MillStageState.Idle && mill.GetComponent<Collider>().Raycast(ray, out hit, Mathf.Infinity))
			{
				stage.StartRecipe(SelectedRecipe);
			}
		}
	}
}
