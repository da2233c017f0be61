/*
 * Sealed component with a static Instance field for shared access.
 */
using UnityEngine;

public sealed class SVDebugMenu : MonoBehaviour
{
    public static SVDebugMenu Instance;

}
