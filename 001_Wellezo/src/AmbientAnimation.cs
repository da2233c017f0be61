using System;
using UnityEngine;

/// <summary>
/// Starts an ambient clip whenever the object is enabled.
/// </summary>
public class AmbientAnimation : MonoBehaviour
{
    public AnimationPlayer animPlayer;		// handles mecanim and/or legacy animation playback
    public AnimationClip animClip;			// ambient animation that will play
    public bool randomStart;				// whether animation start time should be randomized or at 0.0f 

    public void OnEnable()
    {
        if (animPlayer != null && animClip != null)
        {
            // NegativeInfinity is passed as the start when randomStart is off; a random start lies
            // in [0, 1].
            float start = float.NegativeInfinity;
            if (randomStart)
            {
                start = UnityEngine.Random.value;
            }

            animPlayer.CrossFade(animClip.name, false, start, 0.025f);
        }
    }
}
