// Stand-in for the Unity engine's 2D circle collider: a behaviour that can be switched on and off,
// with its radius. Nothing collides.
namespace UnityEngine
{
	public class CircleCollider2D : Behaviour
	{
		public float radius { get; set; } = 0.5f;
	}
}
