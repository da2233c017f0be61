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

		/// <summary>The ray from the camera through a screen point (in pixels), along the camera's view.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, 0f));
			return new Ray(origin, transform.forward);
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

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }

		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		/// <summary>Whether the ray meets this collider within maxDistance; hit is the nearest point.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float distance;
			if (!enabled || !gameObject.activeInHierarchy || !Intersect(ray, out distance) || distance > maxDistance) return false;
			hitInfo = new RaycastHit { point = ray.GetPoint(distance), collider = this };
			return true;
		}

		/// <summary>The distance along the ray to the collider's surface; a plain collider has no shape.</summary>
		protected virtual bool Intersect(Ray ray, out float distance)
		{
			distance = 0f;
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		/// <summary>The box, scaled and placed by its transform (rotation left out), met by the ray.</summary>
		protected override bool Intersect(Ray ray, out float distance)
		{
			Vector3 half = Vector3.Scale(size, transform.lossyScale) / 2f;
			Vector3 centre = transform.position + Vector3.Scale(center, transform.lossyScale);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { ray.origin.x - centre.x, ray.origin.y - centre.y, ray.origin.z - centre.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] h = { Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z) };
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1E-06f)
				{
					if (Mathf.Abs(o[i]) > h[i]) { distance = 0f; return false; }
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			distance = Mathf.Max(near, 0f);
			return near <= far && far >= 0f;
		}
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
