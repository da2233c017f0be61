using UnityEngine;

/// <summary>
/// The bubble-shooter minigame's effects: the splat a reward cell's fruit makes when collected and
/// the splash of a plain cell falling into the water.
/// </summary>
public class WaterfallMinigame1Animator : MonoBehaviour
{
	public GameObject fruitSplatAnimation;
	public GameObject splashAnimation;
}
