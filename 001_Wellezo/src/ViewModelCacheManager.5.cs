using UnityEngine;

/// <summary>
/// Scene-level holder reached through the static Instance.
/// </summary>
public class ViewModelCacheManager : MonoBehaviour {

    // Singleton.
    public static ViewModelCacheManager Instance = null;
}
