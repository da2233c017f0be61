/*
 * Spawns a particle prefab at the position of a named scene object and can parent it to that
 * object. The prefab comes from the particle effect manager, or else is loaded as an asset by
 * itemName. The action completes on start whether or not anything was spawned.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object; // Disambiguate between C# and Unity objects

[PreserveAttribute (AllMembers = true)]
// Spawns a particle effect and attaches it to a game object
public class PlayParticleEffect : SVProtoActionController
{
	public string gameObjectName;
    public string itemName;
    public bool parentFlag;

	public PlayParticleEffect (SVProtoAction data) : base(data)
	{
	    gameObjectName = data.param1;
        itemName = data.param2;
        parentFlag = this.GetBool(data.param3);
	}

	public override void Start()
	{
        //Load and instantiate our particle effect
        //as a child of the specified gameobject
        GameObject objectToPlay = GameObject.Find(this.gameObjectName);
        if( objectToPlay != null)
        {
            GameObject particlePrefab = SVParticleEffectManager.Instance.GetPrefab(this.itemName);
            if( particlePrefab == null ) {
                particlePrefab = SVAssetManager.Load<GameObject>(this.itemName);
            }
            if( particlePrefab != null ) {

                // The instance takes the prefab's own rotation, not the target's.
                GameObject instance = Object.Instantiate(particlePrefab, objectToPlay.transform.position,
                    particlePrefab.transform.rotation) as GameObject;
                if (instance != null && parentFlag) {
                    Transform t = instance.transform;
                    t.parent = objectToPlay.transform;
                    // After parenting, the prefab's local position, rotation and scale are applied
                    // again, so they become offsets from the target. The target's layer is copied
                    // down the hierarchy.
                    t.localPosition = particlePrefab.transform.localPosition;
                    t.localRotation = particlePrefab.transform.localRotation;
                    t.localScale = particlePrefab.transform.localScale;
                    UIHelper.MoveToLayer(t, objectToPlay.layer);
                }
            }
        }
        this._isComplete = true;
	}
}
