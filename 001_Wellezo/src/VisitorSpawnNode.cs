/*
 * Marks a gameboard spot where one visitor can appear and registers it with VisitorSpawnController
 * in Awake. CreateVisitor places the visitor from an active slot model in one of two ways: it
 * spawns the prefab directly under this node, or, when an AttachAndAnimate is set, it hands the
 * prefab to that component and finishes when the attached object is reported. Either way the model
 * is linked to the node and the visitor view model is initialized with this node and the model.
 * RemoveVisitor destroys the visitor and frees the node.
 */
using System;
using UnityEngine;

public class VisitorSpawnNode : MonoBehaviour
{
	public enum NodeType
	{
		INITIAL,
		FINAL
	}

	public enum SpawnType
	{
		ATTACH_ANIMATE,
		SPAWN
	}

	[SerializeField]
	private NodeType _nodeType;

	[SerializeField]
	private int _nodeId;

	[SerializeField]
	private AttachAndAnimate _attachAnimate;

	private bool _isOccupied;

	public VisitorGameboardViewModel _visitor;

	public VisitorGameboardViewModel Visitor
	{
		get
		{
			return _visitor;
		}
	}

	public bool IsOccupied
	{
		get
		{
			return _isOccupied;
		}
	}

	public int NodeId
	{
		get
		{
			return _nodeId;
		}
	}

	public NodeType GetNodeType()
	{
		return _nodeType;
	}

	public void CreateVisitor(VisitorSlotModel model)
	{
		// Only ACTIVE models spawn; any other state logs an error and leaves the node unchanged.
		if (model.State != VisitorSlotModel.VisitorSlotState.ACTIVE)
		{
			CruiseShipManager.Error("visitor model is not active. not spawning visitor on gameboard.");
			return;
		}
		GameObject visitorObject = null;
		if (_attachAnimate == null)
		{
			if (model.VisitorPrefab == null)
			{
				return;
			}
			visitorObject = SVEntitiesManager.CreateEntity(model.VisitorPrefab, Vector3.zero, 1f);
			visitorObject.transform.parent = base.transform;
			visitorObject.transform.localPosition = Vector3.zero;
			visitorObject.transform.localRotation = Quaternion.identity;
			model.SetNode(this);
			VisitorGameboardViewModel visitor = visitorObject.GetComponent<VisitorGameboardViewModel>();
			if (visitor != null)
			{
				_visitor = visitor;
				_visitor.Initialize(null, this, model);
			}
		}
		else
		{
			if (model.VisitorPrefab == null)
			{
				return;
			}
			// Node linking and view-model setup wait until AttachAndAnimate raises OnAttach with
			// the created object.
			_attachAnimate.OnAttach += delegate(GameObject obj)
			{
				model.SetNode(this);
				VisitorGameboardViewModel component = obj.GetComponent<VisitorGameboardViewModel>();
				if (component != null)
				{
					_visitor = component;
					_visitor.Initialize(null, this, model);
				}
			};
			_attachAnimate.Setup(model.VisitorPrefab, string.Empty);
			_attachAnimate.gameObject.SetActive(true);
		}
		// Set, and a save requested, as soon as placement starts, before OnAttach fires in the
		// animated path.
		_isOccupied = true;
		SVGameManager.RequestSaveUserBlob();
	}

	public void RemoveVisitor()
	{
		// Does nothing when no visitor view model is held; occupancy is cleared only when the
		// visitor is destroyed.
		if ((bool)_visitor && (bool)_visitor.gameObject)
		{
			UnityEngine.Object.Destroy(_visitor.gameObject);
			_visitor = null;
			_isOccupied = false;
		}
	}

	private void Awake()
	{
		VisitorSpawnController.Instance.RegisterSpawnNode(this);
	}
}
