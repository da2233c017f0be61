/*
 * Shows a floating pick image over a HUD prop and forwards taps on either of them to a
 * watch-to-earn game board prop. Start hides the object and subscribes to a 9-second periodic
 * update and to visit-mode changes, and OnDestroy removes both handlers. Each refresh spawns the
 * pick only when the object is active, no dialog is open and the revamp flag is on; otherwise it
 * destroys the pick. The pick is created once and kept in _pick until it is destroyed.
 */
using UnityEngine;
using System;

public class W2EBrandedHudProp : SVTouchBehavior
{
	public SVUIFollowTarget OfferImagePrefab;
	public GameObject vfxReady;
	public WatchToEarnGameBoardProp onClickProp;
	
	private SVUIFollowTarget _pick = null;
	
	public float PickYOffset = 0f;
	public float PickXOffset = 0f;
	
	private void Start()
	{
		// The object starts hidden, so RefreshVisibility spawns nothing until the object is
		// activated again.
		gameObject.SetActive(false);
		vfxReady.SetActive(false);
		SVGameNotifications.PeriodicUpdate9Sec += RefreshVisibility;
		SVGameManager.VisitModeChanging += DestroyOnVisitMode;
	}

	private void OnDestroy()
	{
		SVGameNotifications.PeriodicUpdate9Sec -= RefreshVisibility;
		SVGameManager.VisitModeChanging -= DestroyOnVisitMode;
	}

	private void RefreshVisibility()
	{
		// The pick is left as it is during a visit, because DestroyOnVisitMode has already removed
		// it.
		if (SVGameManager.VisitMode)
		{
			return;
		}
		else if (SVUIManager.Instance.AnyOpenDialogs())
		{
			DestroyPick();
		}
		else if (isActiveAndEnabled && RewardWheelManager.REVAMP_ON)
		{
			SpawnPick(OfferImagePrefab);
		}
		else
		{
			DestroyPick();
		}
	}
	
	private void Pick_ClickHandler()
	{
		OnTouch(new SVTapEvent(new TapGesture()));
	}
	
	public override bool OnTouch(SVGestureEvent gesture)
	{
		// Taps are ignored while the FTUE is active, and false tells the caller the gesture was
		// not handled.
		if (gesture is SVTapEvent
			&& !FTUEManager.IsFTUEActive()
			)
		{
			onClickProp.OnClick();
			return true;
		}
		
		return false;
	}
	
	private SVUIFollowTarget SpawnPick(SVUIFollowTarget prefab)
	{
		// An existing pick is reused, so repeated refreshes do not stack copies.
		if(_pick == null)
		{
			_pick = Instantiate(prefab) as SVUIFollowTarget;
			
			if (_pick != null)
			{
				_pick.Target = gameObject.transform;
				_pick.UIOffsetY = PickYOffset;
				_pick.UIOffsetX = PickXOffset;

				SVGuitarPick pick = _pick.GetComponent<SVGuitarPick>();
				if (pick != null)
				{
					pick.ClickHandler += Pick_ClickHandler;
				}

				// The texture widget is added at the highest depth value so it draws above the
				// pick's other widgets.
				UITexture image = NGUITools.AddWidget<UITexture>(_pick.gameObject, Int32.MaxValue);
				
				image.material = new Material(Shader.Find("Unlit/Transparent Masked"));
				image.MakePixelPerfect();
			}
			else
			{
				DestroyPick();
			}
		}
		
		return _pick;
	}
	
	public void CleanupLoadedPicture()
	{
		if (_pick != null)
		{
			// Only the texture component is destroyed, and the pick object is kept.
			UITexture picts2 = _pick.GetComponentInChildren<UITexture>();
			if (picts2 != null)
			{
				Destroy(picts2);
			}
		}
	}
	
	private void DestroyPick()
	{
		if (_pick != null)
		{
			CleanupLoadedPicture();
			Destroy(_pick.gameObject);
			_pick = null;
		}
	}

	private void DestroyOnVisitMode(bool visitMode)
	{
		if (visitMode)
		{
			DestroyPick();
		}
		else
		{
			RefreshVisibility();
		}
	}
}
