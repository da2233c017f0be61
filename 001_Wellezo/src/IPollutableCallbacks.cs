/*
 * Callback told, through a bool, whether pollution is now on or off.
 */
using UnityEngine;

public interface IPollutableCallbacks
{
	void OnPolluteChange(bool isPollute);
}
