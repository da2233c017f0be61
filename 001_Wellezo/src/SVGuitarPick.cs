using System;
using UnityEngine;

/// <summary>The pick shown over a board object: a click on it (NGUI's OnClick) runs its click handlers.</summary>
public class SVGuitarPick : MonoBehaviour
{
	public event Action ClickHandler;

	private void OnClick()
	{
		if (ClickHandler != null)
		{
			ClickHandler();
		}
	}
}
