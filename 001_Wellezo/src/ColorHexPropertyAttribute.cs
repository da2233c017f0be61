/*
 * Declares an empty Unity PropertyAttribute with no members, usable only as a field marker.
 */
using UnityEngine;

public class ColorHexPropertyAttribute : PropertyAttribute
{
}
