/*
 * Registers this object, or the root if one is set, with the pollution manager at start, then
 * pauses its Animation and AnimationRandomizer while polluted and resumes them when pollution
 * clears.
 */
using UnityEngine;

public class AfterGloomAnimationController : MonoBehaviour, IPollutableEntity
{
    public GameObject root;
    
    void Start()
    {
        PollutableEntityManager manager = PollutableEntityManager.Instance;
        if (manager == null)
        {
            return;
        }

        manager.Register(root != null ? root : this.gameObject, this);
        // Disabling only stops Unity's per-frame calls; the manager can still call SetPolluted.
        this.enabled = false;
    }

    public void SetPolluted(bool polluted)
    {
        AnimationRandomizer animationRandomizer = GetComponent<AnimationRandomizer>();
        Animation animation = GetComponent<Animation>();

        if (animationRandomizer != null)
        {
            animationRandomizer.enabled = !polluted;
        }

        if (animation != null)
        {
            animation.enabled = !polluted;
        }
    }
}
