/*
 * HUD tween directions; disperseKeepCurrencies is a disperse variant valued 3.
 */
using UnityEngine;


public enum HUDTweenType
{
	disperse,
	right,
	left,
	disperseKeepCurrencies
}
