/*
 * Defines a parent told which child was selected, and under which id.
 */
using UnityEngine;

public interface ISelectableParent 
{
    void Select(string id, IDeselectableChild child);
}
