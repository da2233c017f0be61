/*
 * Stops the attached ParticleSystem after strictly more than seconds seconds have elapsed, then
 * sets seconds to -1 so it never fires again.
 */
using UnityEngine;

public class StopParticleSystemAfterTime : MonoBehaviour
{
    // Disable with any negative value
	public int seconds = -1;

	private float _timePast;

	public StopParticleSystemAfterTime()
	{
	}

	private void Update()
	{
		if (this.seconds < 0)
		{
			return;
		}
		this._timePast += Time.deltaTime;
		if (this._timePast <= (float)this.seconds)
		{
			return;
		}
		base.GetComponent<ParticleSystem>().Stop();
		this.seconds = -1; // disable
	}
}
