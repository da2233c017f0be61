// Stand-in for the Unity engine's 2D rigid body and its settings: it keeps its settings, and a
// torque added turns into angular velocity (by the mass; a Force over one frame).
// Nothing is simulated.
namespace UnityEngine
{
	public enum RigidbodySleepMode2D { NeverSleep, StartAwake, StartAsleep }

	public enum RigidbodyInterpolation2D { None, Interpolate, Extrapolate }

	public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public float mass { get; set; } = 1f;
		public bool simulated { get; set; } = true;
		public float drag { get; set; }
		public float angularDrag { get; set; }
		public float gravityScale { get; set; } = 1f;
		public RigidbodySleepMode2D sleepMode { get; set; }
		public RigidbodyInterpolation2D interpolation { get; set; }
		public RigidbodyConstraints2D constraints { get; set; }
		public float angularVelocity { get; set; }

		public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
		{
			angularVelocity += torque / mass * (mode == ForceMode2D.Force ? Time.deltaTime : 1f);
		}
	}
}
