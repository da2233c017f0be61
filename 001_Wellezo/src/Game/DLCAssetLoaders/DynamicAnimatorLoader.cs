/*
 * In Awake, gives this object an Animator, added if absent, whose controller is a new copy of the
 * one loaded from ControllerPath.
 */
using UnityEngine;

namespace Game.DLCAssetLoaders
{
	public class DynamicAnimatorLoader : MonoBehaviour
	{
		public string ControllerPath;

		private Animator _animator;

		private void Awake()
		{
			_animator = GetComponent<Animator>();
			if (_animator == null)
			{
				_animator = base.gameObject.AddComponent<Animator>();
			}
			// Instantiate makes a separate copy of the loaded controller for this object.
			_animator.runtimeAnimatorController = (UnityEngine.Object.Instantiate(SVAssetManager.Load(ControllerPath, typeof(RuntimeAnimatorController))) as RuntimeAnimatorController);
		}
	}
}
