/*
 * Lets animation events start and stop named particle systems. Each ParticleSystemToPlay entry
 * starts out holding a prefab. The first time an event names it, GetSystemfromName clones the
 * prefab under the entry's parent transform, or under this object, and replaces the entry's
 * reference with the clone. Playing activates and plays the clone and may raise a sound, while
 * stopping only halts emission.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ParticleSystemToPlay
{
    public string name;
    public ParticleSystem particleSystem;
    public Transform parentTransform;
    public string soundId;

    /// <summary>
    /// Never reset in this code, so each entry is instantiated at most once.
    /// </summary>
    public bool loaded = false;
}

public class ParticleSystemAnimationEvent : MonoBehaviour {

    public List<ParticleSystemToPlay> particleSystems;
    public bool is3DSound = true;
    /// <summary>
    /// Stops and hides every cloned system; entries not yet cloned still hold the prefab
    /// reference and are skipped.
    /// </summary>
    public void StopAllNow()
    {
        foreach(ParticleSystemToPlay sys in particleSystems)
        {
            if(sys.loaded && sys.particleSystem != null)
            {
                sys.particleSystem.Stop();
                sys.particleSystem.gameObject.SetActive(false);
            }
        }
    }

    // Use this for animation event
    public void PlayParticleEvent(AnimationEvent e)
    {
        ParticleSystemToPlay ParticleToPlay = GetSystemfromName(e.stringParameter);
        if(ParticleToPlay != null)
        {
            ToggleParticle(true, ParticleToPlay.particleSystem);

            if(!string.IsNullOrEmpty(ParticleToPlay.soundId))
            {
                // When is3DSound is false, the sound is raised with null instead of this object.
                SVEngineNotifications.RaiseSound(ParticleToPlay.soundId, is3DSound ? gameObject : null);
            }
        }
    }

    // Use this for animation event
    public void StopParticleEvent(AnimationEvent e)
    {
        ParticleSystemToPlay ParticleToStop = GetSystemfromName(e.stringParameter);

        if(ParticleToStop != null)
        {
            ToggleParticle(false, ParticleToStop.particleSystem);
        }
    }

    void ToggleParticle(bool on, ParticleSystem systemToPlay)
    {
        if(systemToPlay != null)
        {
            if(on)
            {
                systemToPlay.gameObject.SetActive(true);
                systemToPlay.Play(true);
            }
            else
            {
                // Stop leaves the object active, so particles already emitted can finish; only
                // StopAllNow deactivates it.
                systemToPlay.Stop(true);
            }
        }
    }

    ParticleSystemToPlay GetSystemfromName(string name)
    {
        // Matching is by exact name, and with duplicate names only the first entry is found. An
        // unknown name returns null, and the event does nothing.
        int index = particleSystems.FindIndex(obj => obj.name == name);
        if(index >= 0)
        {
            if(!particleSystems[index].loaded)
            {
                InstantiateParticleSystem(particleSystems[index]);
                // The entry is marked loaded even when its prefab was null and nothing was cloned,
                // so the clone is not attempted again.
                particleSystems[index].loaded = true;
            }
            return particleSystems[index];
        }
        return null;
    }

    void InstantiateParticleSystem(ParticleSystemToPlay systemToPlay)
    {
        if(systemToPlay != null && systemToPlay.particleSystem != null)
        {
            // Instantiate the particle system to play
            ParticleSystem instancedParticleSystem = (ParticleSystem) UnityEngine.Object.Instantiate(systemToPlay.particleSystem);
            Transform t = instancedParticleSystem.transform;

            // Set it's parent
            t.parent = systemToPlay.parentTransform ?? this.transform;

            // Reset all transform values
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;

            // Update the instance in the system list
            systemToPlay.particleSystem = instancedParticleSystem;
        }
    }
}
