/*
 * Defines setup work performed on a given target GameObject.
 */
using UnityEngine;

public interface ITargetSetup  {
	void Setup(GameObject target);
}
