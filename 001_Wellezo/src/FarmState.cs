using UnityEngine;

/// <summary>
/// Something an object on the farm plays (toward a target), such as an animation; it keeps what it
/// needs in the object's FarmStateParams.
/// </summary>
public class FarmState : MonoBehaviour
{
	public virtual void OnEnter(FarmStateParams stateParams, GameObject stateObject, GameObject target)
	{
	}

	public virtual bool IsPlaying(FarmStateParams stateParams, GameObject stateObject, GameObject target)
	{
		return false;
	}
}
