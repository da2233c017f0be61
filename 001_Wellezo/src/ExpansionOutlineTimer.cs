/*
 * On start, gives this object's ExpansionOutline animation a random starting point and playback
 * speed.
 */
using UnityEngine;

public class ExpansionOutlineTimer : MonoBehaviour
{
	private Animation OutlineSwipe;
	
	
	// Use this for initialization
	void Start () 
	{	
		OutlineSwipe = gameObject.GetComponent("Animation") as Animation;
		// Normalized time from 0 to 1 spans the whole clip.
		OutlineSwipe["ExpansionOutline"].normalizedTime = UnityEngine.Random.Range(0.000000F, 1.000000F);
	OutlineSwipe["ExpansionOutline"].speed = UnityEngine.Random.Range(0.400000F, 0.600000F);			
	}
}
