/*
 * Each frame, turns this object about its vertical axis so it faces the camera's horizontal
 * position while staying upright.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraFacingBillboard : MonoBehaviour
{
	private Camera referenceCamera;

	private Transform myTransform;

	private void Awake()
	{
		if (!referenceCamera)
		{
			referenceCamera = Camera.main;
		}
		myTransform = base.transform;
	}

	private void Update()
	{
		Vector3 vector = referenceCamera.transform.position - myTransform.position;
		// Leaving only the height difference makes the look target the camera's X and Z at this
		// object's own height.
		vector.x = (vector.z = 0f);
		myTransform.LookAt(referenceCamera.transform.position - vector);
	}
}
