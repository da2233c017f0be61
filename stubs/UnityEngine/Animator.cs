// Stand-in for the Unity engine's Animator component and its controller asset: only whether it is
// enabled, which starts and stops its animation, and the controller it runs. Nothing is animated.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
	}

	public class RuntimeAnimatorController : Object
	{
	}
}
