/*
 * When bound, focuses the main camera's RTS controller on this object's position plus an offset,
 * at a fixed distance.
 */
using UnityEngine;
using Solid.State;


public class CenterCameraBinder : UIBinderBase
{
	public Vector3 defaultOffset = new Vector3(300.0f, 0, 0);
	public float defaultDistance = 1000.0f;
	
	protected override void OnBind()
	{
		Vector3 offset = defaultOffset;
		float distance = defaultDistance;
		
	    SVRtsCameraController rtsCam = Camera.main.GetComponent<SVRtsCameraController>();
		if (rtsCam != null)
		{
			Vector3 pos = gameObject.transform.position;
			// The offset's z is dropped, so the default offset shifts the focus 300 along x.
			pos += new Vector3(offset.x, offset.y, 0);
			rtsCam.FocusAtLocation(pos, distance, 1.0f, true, null, false, false);
		}
	}
}
