using UnityEngine;

/// <summary>A hero on the farm: its id and the visual (the model that walks and animates).</summary>
public class HeroBehavior : MonoBehaviour
{
	public string HeroId;
	public GameObject Visual;
}
