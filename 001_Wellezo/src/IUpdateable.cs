/*
 * Defines a single CustomUpdate method for callers to invoke on the object.
 */
using UnityEngine;

public interface IUpdateable
{
    void CustomUpdate();

}
