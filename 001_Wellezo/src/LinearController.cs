/*
 * Loops a phase from 0 to 1 at a speed picked at random per instance, and writes the point that
 * far between StartValue and StopValue to local position, Euler rotation or scale. Start picks the
 * phase and speed, Update advances the phase and marks the cache dirty, and LateUpdate applies it;
 * NONE writes nothing.
 */
using System;
using UnityEngine;

public class LinearController : MonoBehaviour
{
	public enum ControllerType
	{
		TRANSLATION,
		ROTATION,
		SCALE,
		NONE
	}
	
	public ControllerType controllerType = ControllerType.NONE;
	public Vector3 StartValue;
	public Vector3 StopValue;
	public float MinSpeedSeconds;
	public float MaxSpeedSeconds;
	public float MinStartPercent;
	public float MaxStartPercent;
	private bool dirty = true;
	private float s;
	private float speedLerp;
	private Vector3 val;
	private Vector3 Value {
		get {
			if(!dirty){
				return val;
			}
			dirty = false;
			val = Vector3.Lerp(this.StartValue, this.StopValue, this.s);
			return val;
		}
	}

	private void Start()
	{
		this.s = UnityEngine.Random.Range(this.MinStartPercent, this.MaxStartPercent);
		this.speedLerp = UnityEngine.Random.Range(0f, 1f);
	}

	private void Update()
	{
		float f = Mathf.Lerp(this.MinSpeedSeconds, this.MaxSpeedSeconds, this.speedLerp);
		// Keeps the divisor above zero, so a zero or negative duration cannot divide by zero.
		f = Mathf.Max(0.0001f, f);
		this.s += Time.deltaTime / f;
		// Wraps the phase into the range up to 1, e.g. 1.3 becomes 0.3; exactly 1.0 stays.
		while ((double)this.s > 1.0)
		{
			this.s -= 1f;
		}
		dirty = true;
	}

	private void LateUpdate()
	{
		Vector3 value = this.Value;
		switch (this.controllerType)
		{
		case ControllerType.TRANSLATION:
			base.transform.localPosition = value;
			break;
		case ControllerType.ROTATION:
			base.transform.localEulerAngles = value;
			break;
		case ControllerType.SCALE:
			base.transform.localScale = value;
			break;
		}
	}
}
