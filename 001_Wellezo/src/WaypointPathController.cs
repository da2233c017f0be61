using System;
using UnityEngine;

/// <summary>
/// A path on the board: its children are the waypoints, in order. An object set pathing walks from
/// waypoint to waypoint at Speed (world units a second, by game time) and then onComplete runs.
/// </summary>
public class WaypointPathController : MonoBehaviour
{
	public float Speed = 2f;

	private GameObject _walker;
	private int _next;
	private Action _onComplete;

	public void StartObjectPathing(GameObject walker, Action onComplete)
	{
		_walker = walker;
		_next = 0;
		_onComplete = onComplete;
		AnimationPlayer player = walker.GetComponent<AnimationPlayer>();
		if (player != null)
		{
			player.CrossFade("walk_01", false);
		}
	}

	private void Update()
	{
		if (_walker == null)
		{
			return;
		}
		float step = Speed * Time.deltaTime;
		while (_next < transform.childCount && step >= 0f)
		{
			Vector3 waypoint = transform.GetChild(_next).position;
			float distance = Vector3.Distance(_walker.transform.position, waypoint);
			_walker.transform.position = Vector3.MoveTowards(_walker.transform.position, waypoint, step);
			step -= distance;
			if (step >= 0f)
			{
				_next++;
			}
		}
		if (_next >= transform.childCount)
		{
			GameObject walker = _walker;
			_walker = null;
			AnimationPlayer player = walker.GetComponent<AnimationPlayer>();
			if (player != null)
			{
				player.CrossFade("idle_01", false);
			}
			if (_onComplete != null)
			{
				_onComplete();
			}
		}
	}
}
