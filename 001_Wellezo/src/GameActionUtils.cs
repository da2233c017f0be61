using System;
using System.Linq;
using UnityEngine;

/// <summary>Helpers of the scripted actions: finding scene objects and moving the camera.</summary>
public static class GameActionUtils
{
	/// <summary>Seconds a camera pan takes.</summary>
	public const float PanSeconds = 0.5f;

	/// <summary>
	/// Goes to where the item is crafted: the camera centres on the first building of the item's
	/// source group on the board, which is then tapped to open its crafting.
	/// </summary>
	public static void GotoCrafting(string itemId)
	{
		ProtoInventoryItem item = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(itemId);
		GameObject building = item == null ? null : SVEntitiesManager.GetWorldEntitiesByGroupName(item.source1).FirstOrDefault();
		if (building != null)
		{
			SVRtsCameraController.FocusCameraAt(building.transform.position, 0f, null, 1f, false);
			EntityTouchController.Instance.HandleGestureOnObject(new SVTapEvent(), building);
		}
	}

	/// <summary>The active object of that name, or null.</summary>
	public static GameObject FindObjectByName(string name)
	{
		return string.IsNullOrEmpty(name) ? null : GameObject.Find(name);
	}

	/// <summary>
	/// Pans the board's camera over the position (keeping its distance) and then calls onComplete;
	/// a positive zoom also sets the camera's size. Without a camera, onComplete runs at once. While
	/// the camera pans it allows no control, so the pan is refused (unless ignoreAllowControlCheck):
	/// with handleFailure, onComplete still runs; without, nothing does.
	/// </summary>
	public static void PanCameraUninterrupted(Vector3 position, float zoom, Action onComplete, bool handleFailure = false, bool ignoreAllowControlCheck = false)
	{
		SVRtsCameraController camera = SVRtsCameraController.Instance;
		if (camera == null)
		{
			onComplete?.Invoke();
			return;
		}
		if (camera.IsPanning && !ignoreAllowControlCheck)
		{
			if (handleFailure)
			{
				onComplete?.Invoke();
			}
			return;
		}
		camera.FocusAtLocation(position, 0f, PanSeconds, true, delegate
		{
			if (zoom > 0f)
			{
				camera.GetComponent<Camera>().orthographicSize = zoom;
			}
			onComplete?.Invoke();
		}, false, false);
	}

	/// <summary>
	/// As PanCameraUninterrupted, to the position moved by the offset, which is in screen pixels (as
	/// far on the board as that many pixels show).
	/// </summary>
	public static void PanCameraUninterruptedOffset(Vector3 position, Vector3 offset, float zoom, Action onComplete)
	{
		Camera camera = Camera.main;
		if (camera != null)
		{
			offset = camera.ViewportToWorldPoint(new Vector3(0.5f + offset.x / Screen.width, 0.5f + offset.y / Screen.height, 0f)) - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0f));
		}
		PanCameraUninterrupted(position + offset, zoom, onComplete);
	}
}
