using System;
using UnityEngine;

/// <summary>
/// The touch behaviour of an obstacle on the board: a tap is the obstacle's touch. Each clearing
/// part the obstacle completes is told to ObstacleStageCompleteTap (with the part's index).
/// </summary>
public class ObstacleStage : SVTouchBehavior
{
	public static event Action<ProtoMill, int> ObstacleStageCompleteTap;

	public override bool OnTouch(SVGestureEvent gesture)
	{
		RemovableObstacle obstacle = GetComponent<RemovableObstacle>();
		if (!(gesture is SVTapEvent) || obstacle == null)
		{
			return false;
		}
		obstacle.OnTouch();
		return true;
	}

	public static void RaiseObstacleStageCompleteTap(int partIndex)
	{
		if (ObstacleStageCompleteTap != null)
		{
			ObstacleStageCompleteTap(null, partIndex);
		}
	}
}
