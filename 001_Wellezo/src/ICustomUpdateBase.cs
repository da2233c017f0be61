using UnityEngine;

/// <summary>
/// Base Interface for ICustomUpdate and ICustomLateUpdate, 
/// to be Update Manager System that my be extended for each decoration.
/// </summary>
public interface ICustomUpdateBase
{
    /// <summary>
    /// Used for registering V2 Critters or Decos through the update manager
    /// if V2 Critters, they should also get the decoration typing so that it won't get
    /// calls through the Decoration update manager. This registration to the update manager and when its enabled
    /// or disables should also go here.
    /// Should decouple this from critter manager as much as possible since we don't want to bother with two different systems.
    /// </summary>
    void Awake();
    /// <summary>
    /// These names match Unity MonoBehaviour messages, so Unity calls them on a MonoBehaviour
    /// implementer. OnEnable and OnDisable may run many times, unlike Awake and OnDestroy.
    /// </summary>
    void OnEnable();
    void OnDisable();

    /// <summary>
    /// For Cleanup once we're done.
    /// </summary>
    void OnDestroy();
}
