/*
 * Declares a Unity component that defines no members of its own.
 */
using UnityEngine;

public class ExceptionLogger : MonoBehaviour
{
}
