using UnityEngine;

/// <summary>
/// Keeps a UI object over a world object: after the world has moved each frame, it places itself
/// where Target shows through the camera of Target's layer, offset by UIOffsetX and UIOffsetY, and
/// grows as that camera zooms in, up to MaxScale.
/// </summary>
public class SVUIFollowTarget : MonoBehaviour
{
	public Transform Target;
	public float UIOffsetX;
	public float UIOffsetY;
	public float MaxScale = 3;

	private void LateUpdate()
	{
		if (Target == null)
		{
			return;
		}
		Camera worldCamera = NGUITools.FindCameraForLayer(Target.gameObject.layer);
		Camera uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		if (worldCamera == null || uiCamera == null)
		{
			return;
		}
		Vector3 onScreen = uiCamera.ViewportToWorldPoint(worldCamera.WorldToViewportPoint(Target.position));
		transform.position = new Vector3(onScreen.x + UIOffsetX, onScreen.y + UIOffsetY, transform.position.z);
		float scale = Mathf.Min(MaxScale, uiCamera.orthographicSize / worldCamera.orthographicSize);
		transform.localScale = new Vector3(scale, scale, scale);
	}
}
