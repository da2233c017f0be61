using System;
using UnityEngine;

/// <summary>Tells whoever listens of every tap on the screen, with the board object tapped (or null).</summary>
public class GenericTouchListener : MonoBehaviour
{
	public static GenericTouchListener Instance { get; private set; }

	public event Action<GameObject> OnClick;

	private void Awake()
	{
		Instance = this;
	}

	public void RaiseClick(GameObject objectClicked)
	{
		if (OnClick != null)
		{
			OnClick(objectClicked);
		}
	}
}
