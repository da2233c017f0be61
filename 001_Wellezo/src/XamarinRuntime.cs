/*
 * A MonoBehaviour whose Awake is empty, so attaching it does nothing.
 */
using UnityEngine;

public class XamarinRuntime : MonoBehaviour
{
	#region methods

	void Awake()
	{
	}

	#endregion methods
}
