using UnityEngine;

/// <summary>What a farm state keeps of its playing on an object: when it ends (game time).</summary>
public class FarmStateParams : MonoBehaviour
{
	public float EndTime;
}
