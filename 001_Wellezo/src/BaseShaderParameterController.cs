using UnityEngine;

/// <summary>
/// Base type for a GameObject that controls a shader parameter 
/// (either through a material or moving an object).
/// </summary>
public abstract class BaseShaderParameterController : MonoBehaviour 
{
	// Used to offset the parameter values so we can have them
	// go from, say, -near to near, without having to change the way
	// the original calculations are performed (which are bin-wide)
	public float Offset;

	/// <summary>
	/// This stores the raw value. The offset is added only when ParameterValue is read.
	/// </summary>
	private float _parameterValue;
	public float ParameterValue
	{
		get
		{
			return _parameterValue + Offset;
		}
	}

	/// <summary>
	/// Stores the value as raw, so reading it back gives val + Offset.
	/// </summary>
	public virtual void SetNewValue(float val)
	{
		_parameterValue = val;
		SetValues();
	}

	public virtual void SetNewValueIgnoringOffset(float val)
	{
		// Subtracts Offset so that ParameterValue reads back exactly val. Example: with Offset 2
		// and val 5, the stored value is 3.
		_parameterValue = val - Offset;
		SetValues();
	}

	/// <summary>
	/// Called after every change to apply ParameterValue to the material or the object.
	/// </summary>
	protected abstract void SetValues();
}
