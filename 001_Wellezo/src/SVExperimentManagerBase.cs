using System;
using UnityEngine;

/// <summary>
/// The base of the experiment managers: when the server's experiments override a game data value
/// it raises OnOverrideValue for each (data id, field path, value), then OnNewExperimentOverrides.
/// </summary>
public abstract class SVExperimentManagerBase : MonoBehaviour
{
	public delegate void OverrideValueHandler(string id, string path, string overrideValue);

	public static event OverrideValueHandler OnOverrideValue;

	public static event Action OnNewExperimentOverrides;

	protected static void RaiseOverrideValue(string id, string path, string overrideValue)
	{
		OnOverrideValue?.Invoke(id, path, overrideValue);
	}

	protected static void RaiseNewExperimentOverrides()
	{
		OnNewExperimentOverrides?.Invoke();
	}
}
