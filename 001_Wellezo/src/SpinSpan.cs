/*
 * Holds one fixed range with a left and right bound, used by the spinner as a torque range.
 */
using UnityEngine;

public class SpinSpan {
	private int _farLeft;
	private int _farRight;

	public SpinSpan(int fL, int fR)
	{
		_farLeft = fL;
		_farRight = fR;
	}

	public int FarLeft
	{
		get{
			return _farLeft;
		}
	}

	public int FarRight
	{
		get{
			return _farRight;
		}
	}
}
