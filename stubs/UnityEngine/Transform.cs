// Stand-in for the Unity engine's Transform: parent, children and position, scale and rotation.
// World values add the parents' local positions (no rotation or scale is applied to them).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		readonly List<Transform> _children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		internal IEnumerable<Transform> Children { get { return _children; } }

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value); }
		}

		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return _children.Count; } }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Quaternion rotation
		{
			// World rotation here is just the local rotation with the parents ignored, unlike
			// Unity, which composes the parents' rotations.
			get { return localRotation; }
			set { localRotation = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return Rotate(localRotation, Vector3.forward); } }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir);
		}

		static Vector3 Rotate(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Cross(u, v) * 2f;
			return v + t * q.w + Cross(u, t);
		}

		static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == _parent) return;
			Vector3 world = position;
			bool wasActive = gameObject.activeInHierarchy;
			_parent?._children.Remove(this);
			_parent = p;
			_parent?._children.Add(this);
			GameObject.SetRoot(gameObject, _parent == null);
			// Only world position is kept here, while Unity with worldPositionStays also keeps
			// world rotation and scale.
			if (worldPositionStays) position = world;
			bool isActive = gameObject.activeInHierarchy;
			if (wasActive != isActive) gameObject.PropagateActive(isActive);
		}

		internal void Detach()
		{
			_parent?._children.Remove(this);
			_parent = null;
		}

		public Transform GetChild(int index) { return _children[index]; }

		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				current = current._children.FirstOrDefault(c => c.name == part);
				if (current == null) return null;
			}
			return current;
		}

		public bool IsChildOf(Transform other)
		{
			for (Transform t = this; t != null; t = t._parent)
				if (t == other) return true;
			return false;
		}

		public void SetAsLastSibling()
		{
			if (_parent == null) return;
			_parent._children.Remove(this);
			_parent._children.Add(this);
		}

		public void SetAsFirstSibling()
		{
			if (_parent == null) return;
			_parent._children.Remove(this);
			_parent._children.Insert(0, this);
		}

		/// <summary>
		/// A transform with no parent gives 0 here, unlike Unity, which gives its index among the
		/// scene's root objects.
		/// </summary>
		public int GetSiblingIndex() { return _parent == null ? 0 : _parent._children.IndexOf(this); }

		public void DetachChildren()
		{
			foreach (Transform child in _children.ToList()) child.SetParent(null);
		}

		public IEnumerator GetEnumerator() { return _children.ToList().GetEnumerator(); }
	}
}
