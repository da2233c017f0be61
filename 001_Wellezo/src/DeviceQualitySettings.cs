/*
 * An empty component with no fields or methods, so it carries only its type.
 */
using UnityEngine;

public class DeviceQualitySettings : MonoBehaviour
{
}
