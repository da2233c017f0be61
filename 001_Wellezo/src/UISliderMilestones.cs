using System.Collections.Generic;
using UnityEngine;

/// <summary>A slider with milestone markers placed along its length at their values (0 to 1).</summary>
public class UISliderMilestones : UISlider
{
	public class Milestone
	{
		public float Value;
		public GameObject marker;
	}

	public List<Milestone> Milestones = new List<Milestone>();

	/// <summary>The slider's length in local units, along which the markers are placed.</summary>
	public float length = 100f;

	/// <summary>Moves each milestone's marker to its value along the slider.</summary>
	public void UpdateMilestones()
	{
		foreach (Milestone milestone in Milestones)
		{
			if (milestone.marker != null)
			{
				Vector3 position = milestone.marker.transform.localPosition;
				milestone.marker.transform.localPosition = new Vector3(Mathf.Clamp01(milestone.Value) * length, position.y, position.z);
			}
		}
	}
}
