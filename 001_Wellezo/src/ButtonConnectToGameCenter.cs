/*
 * Holds references for a Game Center login button, a fallback object, a delegate and a callback,
 * and its Start does nothing.
 */
using System;
using UnityEngine;
using Legacy.Wellezo.Dravalin;

public class ButtonConnectToGameCenter : MonoBehaviour
{
	public GameObject 				CantLoginGameObject;
	public GameObject 				LoginButton;
	public SVButtonCallDelegate 	LoginDelegate;
	public Action<bool> 			callback;

	public void Start()
	{
	}
}
