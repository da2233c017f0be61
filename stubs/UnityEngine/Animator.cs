// Stand-in for the Unity engine's Animator component and its controller asset: only whether it is
// enabled, which starts and stops its animation, and the controller it runs. Nothing is animated, so
// the state that plays has no clip and lasts no time.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo();
		}
	}

	public struct AnimatorStateInfo
	{
		public float length { get; set; }
	}

	public class RuntimeAnimatorController : Object
	{
	}
}
