/*
 * Runtime wrapper around one SVProtoAction. It copies the blocking flag when built, begins with
 * Start, is driven by repeated Update calls until IsComplete returns true, and is reset by
 * Restart. Subclasses parse the string parameters with GetFloat, GetInt and GetBool, which fall
 * back to 0 or false when parsing fails.
 */
using ProtoBuf;
using UnityEngine;

using Debug=System.Diagnostics.Debug;

public class SVProtoActionController
{
	protected bool _hasStarted;
	
	protected bool _isComplete;

	protected SVActionSequence _sequence;

	private float _autoPlayCountDown = 1.0f;

	public SVProtoActionController(SVProtoAction data)
	{
		nonBlocking = data.nonBlocking;
		Data = data;
	}
	
	/// <summary>
	/// Calls to this method are compiled out unless the DIAG symbol is defined.
	/// </summary>
	[System.Diagnostics.Conditional("DIAG")]
	protected static void Diag(string formatStr, params object[] args)
	{
	}
	
	public SVProtoAction Data{ get; private set;}

	
	protected float GetFloat(string input)
	{
		float output;
		if (WellezoConvert.TryParseFlexible(input, out output))
		{
			return output;
		}
		else
		{
			return 0;
		}
	}
	
	protected int GetInt(string input)
	{
		int output;
		if (int.TryParse(input, out output))
		{
			return output;
		}
		else
		{
			return 0;
		}
	}	
	
	protected bool GetBool(string input)
	{
		// Only the exact string "1" is true; "true" or null give false.
		return (input == "1");
	}
	
	public bool nonBlocking;
	
	public bool Blocking 
	{
		get
		{
			return !nonBlocking;
		}
		
		set
		{
			nonBlocking = !value;
		}
	}

	public bool HasStarted 
	{
		get
		{
			return _hasStarted;
		}

		set
		{
			_hasStarted = value;
		}
	}

	public virtual bool IsComplete()
	{
		return _isComplete;
	}

	public SVActionSequence Sequence
	{
		get
		{
			return _sequence;
		}

		set
		{
			_sequence = value;
		}
	}

	public virtual void Start() 
	{
		_hasStarted = true;
	}

	public virtual void Update()
	{
		// In auto mode the countdown runs down across Update calls, so an action completes after
		// about one second of frames.
		if (SVActionManager.IsAutoMode)
		{
			_autoPlayCountDown -= Time.deltaTime;
			if (_autoPlayCountDown <= 0)
			{
				ForceComplete();
			}
		}
	}

	public virtual void ForceComplete()
	{
		_isComplete = true;
	}
	
	public virtual void Restart()
	{
		_isComplete = false;
		_hasStarted = false;
	}
	
	public virtual void Validate(IActionValidator validator)
	{
		
	}
}
