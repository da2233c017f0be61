// Stand-in for NGUI's UIDragObject: while pressed (the OnPress message), it moves its target (or its
// own object) with the finger, by as much as the finger moves on the screen, through the main camera.
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
	public Transform target;

	private bool _pressed;
	private Vector3 _last;

	private void OnPress(bool pressed)
	{
		_pressed = pressed;
		_last = Input.mousePosition;
	}

	private void Update()
	{
		Camera camera = Camera.main;
		Vector3 now = Input.mousePosition;
		if (!_pressed || camera == null || now == _last)
		{
			return;
		}
		Vector3 from = camera.ViewportToWorldPoint(new Vector3(_last.x / Screen.width, _last.y / Screen.height, 0f));
		Vector3 to = camera.ViewportToWorldPoint(new Vector3(now.x / Screen.width, now.y / Screen.height, 0f));
		Transform moved = target != null ? target : transform;
		moved.position = moved.position + (to - from);
		_last = now;
	}
}
