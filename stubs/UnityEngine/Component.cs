// Stand-in for the Unity engine's Component and Behaviour: parts of a GameObject that reach their
// object, its transform and its other components.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject?.transform; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

		public override string name
		{
			get { return _gameObject?.name; }
			set { if (_gameObject != null) _gameObject.name = value; }
		}

		/// <summary>
		/// Compares the text only; Unity logs an error when the tag is not defined.
		/// </summary>
		public bool CompareTag(string t) { return _gameObject.CompareTag(t); }
		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _gameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _gameObject.BroadcastMessage(methodName, value, options); }

		internal object CloneShallow() { return MemberwiseClone(); }

		internal virtual void DestroyComponent(bool wasActive)
		{
			_gameObject?.RemoveComponent(this);
			_destroyed = true;
		}

		internal override void DestroyNow()
		{
			// Destroying a Transform destroys its whole object here, where Unity refuses and logs
			// an error.
			if (this is Transform) { _gameObject.DestroyNow(); return; }
			DestroyComponent(_gameObject != null && _gameObject.activeInHierarchy);
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				OnEnabledChanged();
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && gameObject != null && gameObject.activeInHierarchy; } }

		internal virtual void OnEnabledChanged() { }
	}
}
