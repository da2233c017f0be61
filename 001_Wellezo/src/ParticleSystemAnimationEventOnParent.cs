/*
 * Forwards play and stop particle animation events to the ParticleSystemAnimationEvent on this
 * object's parent. It does nothing when there is no parent or when the parent lacks that
 * component.
 */
using UnityEngine;

public class ParticleSystemAnimationEventOnParent : MonoBehaviour {

	private Transform _lastParent;
	private ParticleSystemAnimationEvent _parentHandler;

	private ParticleSystemAnimationEvent GetParentHandler()
	{
		var currentParent = transform.parent;
		// The handler is looked up again only when the parent changes, so reparenting is picked up
		// while repeated events skip GetComponent.
		if(currentParent != _lastParent)
		{
			_lastParent = currentParent;
			_parentHandler = currentParent != null ? currentParent.GetComponent<ParticleSystemAnimationEvent>() : null;
		}
		return _parentHandler;
	}

    // Use this for animation event
    public void PlayParticleEvent(AnimationEvent e)
    {
        PlayParticleOnParent(e);
    }

    // Use this for animation event
    public void StopParticleEvent(AnimationEvent e)
    {
        StopParticleOnParent(e);
    }

    public void PlayParticleOnParent(AnimationEvent e)
    {
    	var parent = GetParentHandler();
		if(parent == null)
		{
			return;
		}

		parent.PlayParticleEvent(e);
	}

	public void StopParticleOnParent(AnimationEvent e)
    {
    	var parent = GetParentHandler();
		if(parent == null)
		{
			return;
		}

		parent.StopParticleEvent(e);
	}
}
