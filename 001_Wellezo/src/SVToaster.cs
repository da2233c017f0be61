using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A toaster: a short message that slides in over the game, stays for its duration and goes. It
/// has deployed (DeployComplete) once it is in place, on its first frame.
/// </summary>
public class SVToaster : MonoBehaviour
{
	private static readonly List<SVToaster> s_shown = new List<SVToaster>();

	/// <summary>Seconds the toaster stays once deployed; 0 keeps it until dismissed.</summary>
	public float Duration;

	public event Action DeployComplete;

	/// <summary>The toasters on screen, oldest first.</summary>
	public static IList<SVToaster> Shown
	{
		get
		{
			s_shown.RemoveAll(t => t == null);
			return s_shown.ToArray();
		}
	}

	public static void DismissAllToasters()
	{
		foreach (SVToaster toaster in Shown)
		{
			toaster.Dismiss();
		}
	}

	private void OnEnable()
	{
		s_shown.Add(this);
	}

	private void OnDisable()
	{
		s_shown.Remove(this);
	}

	private IEnumerator Start()
	{
		yield return null;
		DeployComplete?.Invoke();
		if (Duration > 0f)
		{
			yield return new WaitForSeconds(Duration);
			Dismiss();
		}
	}

	public void Dismiss()
	{
		s_shown.Remove(this);
		gameObject.SetActive(false);
		Destroy(gameObject);
	}
}
