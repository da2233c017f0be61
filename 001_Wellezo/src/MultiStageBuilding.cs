using UnityEngine;

/// <summary>
/// A building raised in stages: it is complete once its last stage is built, and expansion-locked
/// while it stands on a land plot the player has not bought.
/// </summary>
public class MultiStageBuilding : MonoBehaviour
{
	public int stagesBuilt;
	public int stageCount;

	public bool Complete
	{
		get { return stagesBuilt >= stageCount; }
	}

	public bool ExpansionLocked
	{
		get
		{
			LandExpansionManager lem = LandExpansionManager.Instance;
			if (lem == null)
			{
				return false;
			}
			string id = lem.GetId(transform.position);
			return lem.GetLandExpansion(id) != null && !lem.IsPurchased(id);
		}
	}
}
