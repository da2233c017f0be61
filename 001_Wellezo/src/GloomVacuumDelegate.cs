/*
 * Contract with one method an implementer calls to clear an obstacle.
 */
using UnityEngine;

public interface GloomVacuumDelegate
{
	void ClearObstacle();
}
