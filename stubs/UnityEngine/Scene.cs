// Stand-in for the Unity engine's scene components that draw or collide: Camera, colliders, particle
// systems and static batching. Nothing is rendered or simulated; they keep the values the game sets.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float orthographicSize { get; set; } = 5f;

		/// <summary>
		/// A point of the viewport (0 to 1 across, 0 to 1 up, z in front of the camera) in the
		/// world, for a camera that looks down the z axis and shows orthographicSize above its centre.
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfHeight = orthographicSize;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			return transform.position + new Vector3((position.x - 0.5f) * 2f * halfWidth, (position.y - 0.5f) * 2f * halfHeight, position.z);
		}

		/// <summary>Where a world point shows in the viewport; the inverse of ViewportToWorldPoint.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			float halfHeight = orthographicSize;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 offset = position - transform.position;
			return new Vector3(offset.x / (2f * halfWidth) + 0.5f, offset.y / (2f * halfHeight) + 0.5f, offset.z);
		}

		/// <summary>The first enabled camera in the scene, as the engine's main camera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.enabled) return c;
				return null;
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Collider collider { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play(bool withChildren = true) { isPlaying = true; }
		public void Stop(bool withChildren = true) { isPlaying = false; }
	}

	/// <summary>
	/// Static batching merges the meshes under a root for drawing; with nothing drawn there is
	/// nothing to merge.
	/// </summary>
	public static class StaticBatchingUtility
	{
		public static void Combine(GameObject staticBatchRoot) { }
	}
}
