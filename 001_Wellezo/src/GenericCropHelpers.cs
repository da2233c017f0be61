/*
 * Keeps a child mesh under this object that matches a crop stage's current state. BindCropStage
 * subscribes to the stage's PropertyChanged and builds the initial mesh. Each CurrentState change
 * then rebuilds it. UnBindCropStage unsubscribes from the stage kept by BindCropStage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.ComponentModel;

[Serializable]
public class CropStatePair
{
	public GenericCropState state;
	public GameObject statePrefab;
}

public class CropStateSwitchBinder : MonoBehaviour
{
	public CropStatePair[] cropStates;
	private List<GameObject> _stateMeshes = new List<GameObject>();
	public int WorkingStages { get { return 3; } }
	GenericCropStage cropStage;
	
	public void BindCropStage(GenericCropStage _millStage)
	{
		cropStage = _millStage;
		cropStage.PropertyChanged += HandlePropertyChanged;
		
		// Setup initial state
		UpdateState();
	}
	
	public void UnBindCropStage(GenericCropStage _millStage)
	{
		cropStage.PropertyChanged -= HandlePropertyChanged;
	}

	void UpdateState()
	{
		// check if this crop switch binder is in a weird state (like destroyed already)
		if (this == null || gameObject == null)
		{
			return;
		}

		GenericCropState tempState = cropStage.CurrentState;
		foreach (CropStatePair cropState in cropStates)
		{
			if (cropState.statePrefab != null && cropState.state == tempState)
			{
				// Old meshes are destroyed before each new one is made, so if several pairs match
				// the same state, only the last matching pair's mesh remains.
				while (_stateMeshes.Count > 0)
				{
					GameObject deleteThis = _stateMeshes[0];
					_stateMeshes.RemoveAt(0);
					UnityEngine.Object.Destroy(deleteThis);
				}
				
				// A state with no matching pair, or whose prefab is null, leaves the current mesh
				// in place.
				GameObject mesh = UnityEngine.Object.Instantiate(cropState.statePrefab, Vector3.zero, Quaternion.identity) as GameObject;
				mesh.SetActive(false);
				mesh.transform.parent = gameObject.transform;
				mesh.transform.localPosition = Vector3.zero;
				mesh.transform.localRotation = Quaternion.identity;
				// Copies the layer of this object's parent, so this object must have a parent
				// transform or this line throws.
				mesh.layer = gameObject.transform.parent.gameObject.layer;
				
				mesh.SetActive(true);
				
				_stateMeshes.Add(mesh);
			}
		}
	}
	
	void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		if (e != null)
		{
			// Other property names are ignored, so only a state change rebuilds the mesh.
			if (e.PropertyName == "CurrentState")
			{
				UpdateState();
			}
		}
	}
}
