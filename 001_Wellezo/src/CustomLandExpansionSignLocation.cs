/*
 * Tags a GameObject with a land expansion id string set in the inspector.
 */
using UnityEngine;

public class CustomLandExpansionSignLocation : MonoBehaviour
{
	public string LandExpansionId;
}
