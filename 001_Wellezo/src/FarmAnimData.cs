/*
 * Stores an animation index and a list of farm animation props.
 */
using System.Collections.Generic;
using UnityEngine;

public class FarmAnimData : MonoBehaviour
{
	public int animIndex;

	public List<FarmAnimState.FarmAnimProp> animProps = new List<FarmAnimState.FarmAnimProp>(4);
}
