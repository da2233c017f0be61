/*
 * Moves a visitor bar under the UI camera and makes it follow its original parent.
 */
using UnityEngine;

public class VisitorBarController : MonoBehaviour
{
    private Transform _target;
	
	public void Start () 
	{
        _target = gameObject.transform.parent;

        var cam = UICamera.mainCamera;
        if (cam != null && _target != null)
        {
            var sprite = GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.enabled = true;
            }
			
			// Returning here skips the follow setup, because a bar on the camera's layer stays
			// parented to its target.
			if (_target.gameObject.layer == cam.gameObject.layer)
			{
				return;
			}
			
            gameObject.transform.parent = cam.transform;
		}
		
    	// Runs even without a UI camera, so the bar can follow its target without being
    	// reparented.
    	var followTarget = GetComponent<SVUIFollowTarget>();
		if (followTarget != null)
		{
	   		followTarget.Target =  _target;
	        followTarget.enabled = true;
		}
		
	}
}
