using UnityEngine;

/// <summary>The game data entry that an object in the scene shows.</summary>
public class SVDataScript : MonoBehaviour
{
	public ProtoData Data;
}
