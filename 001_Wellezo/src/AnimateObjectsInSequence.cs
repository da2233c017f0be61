using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the listed Animation components one after another in an endless loop.
/// </summary>
public class AnimateObjectsInSequence : MonoBehaviour
{
    #region Private inspector variables
    /// <summary>
    /// A list of objects to animate in sequence.
    /// </summary>
    [SerializeField]
    private List<Animation> Animations;

    /// <summary>
    /// Time between animations; when zero, a random time within randomIntervalRange is used.
    /// </summary>
    [SerializeField]
    private float interval;

    /// <summary>
    /// True to animate randomly; otherwise, animate in the order specified in Animations
    /// </summary>
    [SerializeField]
    private bool randomize;

    /// <summary>
    /// The range for the interval between animations; used when interval is zero.
    /// </summary>
    [SerializeField]
    private Vector2 randomIntervalRange = new Vector2(2.0f, 5.0f);
    #endregion

    #region Public variables
    /// True to begin the sequence as soon as the object is enabled; otherwise, the user should call
    /// StartAnimationSequence() to begin
    public bool startImmediately = true;
    #endregion

    #region Unity Members
    /// <summary>
    /// Invoked after the first update; begins the animation.
    /// </summary>
    private void Start()
    {
        if (startImmediately)
        {
            StartCoroutine(PlayAnimationsInSequence());
        }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Begins the animation in sequence.
    /// </summary>
    public void StartAnimationSequence()
    {
        StartCoroutine(PlayAnimationsInSequence());
    }
    #endregion

    /// <summary>
    /// Plays the animations one after another. Waits an interval between animations. Loops infinitely.
    /// </summary>
    private IEnumerator PlayAnimationsInSequence()
    {
        if (randomize)
        {
            // Shuffles once per sequence start, and reorders the serialized list itself.
            Shuffle.InPlaceShuffle(Animations);
        }

        Animation currentAnimation = null;
        // Index wraps with modulo, so the loop never ends; an empty list skips it entirely.
        for (int i = 0; i < Animations.Count; i = (i + 1) % Animations.Count)
        {
            // Null entries in the list of animations will cause the coroutine to run for the interval and not activate any animation
            if (Animations[i] != null)
            {
                // Consecutive duplicates of the same entry are not restarted.
                if (currentAnimation == null || currentAnimation != Animations[i])
                {
                    if (currentAnimation != null)
                    {
                        currentAnimation.Stop();
                    }
                    Animations[i].CrossFade(Animations[i].clip.name);
                    // With a single entry nothing is tracked, so that one animation is crossfaded
                    // again every interval.
                    currentAnimation = Animations.Count == 1 ? null : Animations[i];
                }
            }

            // Exactly 0 switches to a random wait; Random.Range for floats includes both ends.
            float waitTime = interval == 0.0f ? UnityEngine.Random.Range(randomIntervalRange.x, randomIntervalRange.y) : interval;
            yield return new WaitForSeconds(waitTime);
        }
    }

}
