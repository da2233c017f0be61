// Stand-in for the Unity engine's Animator component: only whether it is enabled, which starts and
// stops its animation. Nothing is animated.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
	}
}
