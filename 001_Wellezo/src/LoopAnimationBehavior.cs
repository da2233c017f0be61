/*
 * Sets the Animation component on this object, if there is one, to loop at Start.
 */
using UnityEngine;

public class LoopAnimationBehavior : MonoBehaviour {
    void Start() {
        Animation animationComponent = gameObject.GetComponent<Animation>();
        if(animationComponent != null) {
            animationComponent.wrapMode = WrapMode.Loop;    
        }
    }
}
