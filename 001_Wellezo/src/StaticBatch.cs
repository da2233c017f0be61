/*
 * Combines this GameObject's children for static batching once, when the component starts.
 */
using UnityEngine;

public class StaticBatch : MonoBehaviour
{
	public StaticBatch()
	{
	}

	private void Start()
	{
		StaticBatchingUtility.Combine(base.gameObject);
	}
}
