/*
 * Drives a draggable harvest tool window through three states: inactive, idle and active. Setup
 * stores the set of world entities the tool may act on, saves the collider's size and enters idle.
 * A press switches to active, and while active, on each frame the window has moved, a ray from the
 * pointer is tested against every entity and each one hit is offered the "harvest_drag_tool"
 * interaction. Releasing the press ends the controller's interaction mode and destroys the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class HarvestDragWindow : MonoBehaviour {

	public UISprite HarvestIcon;
	public GameObject IdleBackground;
	public GameObject ToolContainer;
	public Animation TouchInteractAnimation;
	public SVUIFollowTarget FollowTarget;

	ToolInteractionState _currentState;

	BoxCollider 		_dragCollider;
	Vector3 			_pickSize;
	Transform 			_transform;
	Vector3 			_prevPos;
	
	private HashSet<GameObject> _worldEntitiesGroup;
	/// <summary>
	/// This field is static, so every window shares it, and it still holds the last MillStage that
	/// accepted the tool after this window is gone.
	/// </summary>
	public static MillStage lastInteracted;

	public HarvestDragWindow ()
	{

	}

	public void Setup(GameObject targetObject, HashSet<GameObject> worldEntitiesGroup)
	{
		_transform = transform;

		_worldEntitiesGroup = worldEntitiesGroup;

		_dragCollider = GetComponent<BoxCollider>();
		if (_dragCollider != null)
		{
			// Saved here so the idle and inactive states can put it back after active has widened
			// the collider.
			_pickSize = _dragCollider.size;
		}

		SwitchState(ToolInteractionState.idle);
		HarvestIcon.MakePixelPerfect();
		HarvestIcon.transform.localScale *= 0.5f;

		// Paired with the unsubscribe in OnDestroy, because the event is static and would
		// otherwise keep calling a destroyed window.
		SVGameManager.VisitModeChanging += OnVisitModeChanging;
	}


	void OnDestroy()
	{
		SVGameManager.VisitModeChanging -= OnVisitModeChanging;
	}

	void OnVisitModeChanging(bool visit)
	{
        // Unity's overloaded comparison makes a destroyed component equal null, so the handler
        // does nothing after destruction.
        if (this != null)
        {
            gameObject.SetActive(!visit);
        }
	}

	public void SwitchState(ToolInteractionState state)
	{
		// Calling with the current state does nothing, so animations are not reset or replayed.
		if (_currentState != state)
		{
			_currentState = state;

			Animation	AnimateOpen		= gameObject.GetComponent<Animation>();

			switch (_currentState)
			{
				case ToolInteractionState.inactive:
				{
					GameHelper.ResetAnimation(AnimateOpen);
					GameHelper.ResetAnimation(TouchInteractAnimation);

					gameObject.SetActive(true);

					if (_dragCollider != null)
					{
						_dragCollider.size = _pickSize;
					}

					if (IdleBackground != null)
					{
						IdleBackground.SetActive(false);
					}

					if (ToolContainer != null)
					{
						ToolContainer.SetActive(false);
					}

					if (FollowTarget != null)
					{
						FollowTarget.enabled = false;
					}

				} break;

				case ToolInteractionState.idle:
				{
					GameHelper.ResetAnimation(AnimateOpen);
					GameHelper.ResetAnimation(TouchInteractAnimation);

					gameObject.SetActive(true);

					if (_dragCollider != null)
					{
						_dragCollider.size = _pickSize;
					}

					if (IdleBackground != null)
					{
						IdleBackground.SetActive(true);
					}

					if (ToolContainer != null)
					{
						ToolContainer.SetActive(true);
					}

					if (FollowTarget != null)
					{
						FollowTarget.enabled = true;
					}

				} break;

				case ToolInteractionState.active:
				{
					gameObject.SetActive(true);

					if (_dragCollider != null)
					{
						// While dragging, the collider grows far beyond the saved pick size. Idle
						// and inactive restore the saved size.
						_dragCollider.size = new Vector3(1000, 1000, 1);
					}

					if (IdleBackground != null)
					{
						IdleBackground.SetActive(false);
					}

					if (ToolContainer != null)
					{
						ToolContainer.SetActive(true);
					}

					AnimateOpen.Play();

					// animate touch interact
					if (TouchInteractAnimation != null)
					{
						TouchInteractAnimation.Play();
					}

					if (FollowTarget != null)
					{
						FollowTarget.enabled = false;
					}

				} break;
			}
		}
	}

	void Update()
	{
		if(_currentState == ToolInteractionState.active && _transform != null)
		{
			if(_prevPos != _transform.position)
			{
				Ray position = Camera.main.ScreenPointToRay(Input.mousePosition);
				
				foreach(GameObject g in _worldEntitiesGroup)
				{
					RaycastHit hit;
				
					// Each entity's own collider is tested against the ray, so several overlapping
					// entities can all receive the interaction in one frame. lastInteracted ends
					// up as the last one, in set order, that accepted it.
					if(g.GetComponent<Collider>().Raycast(position, out hit, Mathf.Infinity))
					 {
						object interact = g.GetComponent (typeof(IToolInteractDelegate)) as IToolInteractDelegate;
						
						if((interact as IToolInteractDelegate) != null)
						{
							if((interact as IToolInteractDelegate).OnInteract("harvest_drag_tool"))
							{
								lastInteracted = (MillStage)interact;
							}
						}
					 }
				}				
			}
			
			_prevPos = _transform.position;
		}
	}

	void OnPress(bool pressed)
	{
		if (pressed)
		{
			SwitchState(ToolInteractionState.active);
		}
		else
		{

			// Releasing the press ends the drag for good. The controller leaves interaction mode,
			// and destroying this window also runs OnDestroy.
			HarvestDragController.Instance.EndInteractionMode ();
			Destroy(gameObject);
		}
	}
}
