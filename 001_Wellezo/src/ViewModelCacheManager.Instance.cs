using UnityEngine;

/// <summary>
/// Scene-level holder reached through the static Instance.
/// </summary>
public partial class ViewModelCacheManager : MonoBehaviour {

    // Singleton.
    public static ViewModelCacheManager Instance = null;
}
