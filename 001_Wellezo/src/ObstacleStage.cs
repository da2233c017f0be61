using System;
using UnityEngine;

/// <summary>
/// The clearing stage of an obstacle on the board: when its clearing completes, it tells
/// ObstacleStageCompleteTap (with the clearing part's index).
/// </summary>
public class ObstacleStage : MonoBehaviour
{
	public static event Action<ProtoMill, int> ObstacleStageCompleteTap;

	public static void RaiseObstacleStageCompleteTap(int partIndex)
	{
		if (ObstacleStageCompleteTap != null)
		{
			ObstacleStageCompleteTap(null, partIndex);
		}
	}
}
