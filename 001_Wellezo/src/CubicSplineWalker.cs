/*
 * Fits a cubic spline through the X and Z of the control points and samples it into points with
 * cumulative distance, normalized progress and a heading toward the next sample. UpdateTarget then
 * places a target along that path by progress. Setup must run first; until then, UpdateTarget
 * returns without moving anything. Every point uses the first control point's height.
 */
using System.Linq;
using UnityEngine;

public class CubicSplineWalker
{
	private class SplinePoint
	{
		public float progress;

		public float distance;

		public Vector3 location;

		public Quaternion rotation;
	}

	private SplinePoint[] splinePoints;

	public float Setup(GameObject target, Vector3[] controlPoints, int splineLength = 0)
	{
		if (controlPoints.Length < 2)
		{
			return 0f;
		}
		if (splineLength == 0)
		{
			// Zero selects the default density of four samples per control point, e.g. 5 control
			// points give 20.
			splineLength = controlPoints.Length * 4;
		}
		Vector3 vector = target.gameObject.transform.forward;
		float[] x = controlPoints.Select((Vector3 p) => p.x).ToArray();
		float[] z = controlPoints.Select((Vector3 p) => p.z).ToArray();
		CubicSpline.FitGeometric(x, z, splineLength, out var xs, out var ys, vector.x, vector.z, float.NaN, float.NaN);
		splinePoints = new SplinePoint[xs.Length];
		float num = 0f;
		for (int i = 0; i < xs.Length; i++)
		{
			SplinePoint splinePoint = new SplinePoint();
			splinePoint.progress = 0f;
			// Distance is the path length before this point, because the sum only grows after the
			// assignment.
			splinePoint.distance = num;
			splinePoint.rotation = Quaternion.identity;
			SplinePoint splinePoint2 = splinePoint;
			splinePoint2.location = new Vector3(xs[i], controlPoints[0].y, ys[i]);
			splinePoints[i] = splinePoint;
			// The last sample has no next point to face, so it reuses the previous heading and
			// adds no length.
			if (i >= splinePoints.Length - 1)
			{
				splinePoint.rotation = splinePoints[i - 1].rotation;
				continue;
			}
			Vector3 location = splinePoint.location;
			Vector3 to = new Vector3(xs[i + 1], controlPoints[0].y, ys[i + 1]);
			Vector3 normalized = (to - location).normalized;
			splinePoint.rotation = Quaternion.LookRotation(normalized);
			num += Vector3.Distance(location, to);
		}
		// Progress is distance over total length, e.g. distances 0, 3, 10 with total 10 give 0,
		// 0.3, 1. A zero-length path leaves every progress at 0.
		if (num > 0f)
		{
			for (int j = 0; j < splinePoints.Length; j++)
			{
				SplinePoint splinePoint = splinePoints[j];
				if (j < splinePoints.Length - 1)
				{
					splinePoint.progress = splinePoint.distance / num;
				}
				else
				{
					splinePoint.progress = 1f;
				}
			}
		}
		return num;
	}

	public void UpdateTarget(GameObject target, float progress)
	{
		if (splinePoints == null || splinePoints.Length == 0)
		{
			return;
		}
		progress = Mathf.Clamp01(progress);
		int num = 0;
		SplinePoint splinePoint = splinePoints[num];
		// Points are in rising progress order, so this finds the last point at or below the
		// requested progress.
		for (int i = 1; i < splinePoints.Length; i++)
		{
			SplinePoint splinePoint2 = splinePoints[i];
			if (progress < splinePoint2.progress)
			{
				break;
			}
			num = i;
			splinePoint = splinePoint2;
		}
		// Position and rotation blend between the found point and the next, e.g. progress 0.65
		// between 0.3 and 1 gives t 0.5. At the final point the target snaps to it.
		if (num < splinePoints.Length - 1)
		{
			SplinePoint splinePoint3 = splinePoints[num + 1];
			float t = Mathf.InverseLerp(splinePoint.progress, splinePoint3.progress, progress);
			target.transform.position = Vector3.Lerp(splinePoint.location, splinePoint3.location, t);
			target.transform.rotation = Quaternion.Lerp(splinePoint.rotation, splinePoint3.rotation, t);
		}
		else
		{
			target.transform.position = splinePoint.location;
			target.transform.rotation = splinePoint.rotation;
		}
	}
}
