/*
 * Marks the upper-left and lower-right limits that SVContextMenu.Show uses to pick an anchor.
 */
using UnityEngine;

public class SVContextMenuBounds : MonoBehaviour
{
    public Transform UpperLeftLimit;
    public Transform LowerRightLimit;
}
