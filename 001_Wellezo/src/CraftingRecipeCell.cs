/*
 * Shows a recipe icon that flies to a destination along a bent three-point path while it shrinks,
 * fades and jumps off screen. It then tells the crafting dialog that the animation is done and
 * destroys itself.
 */
using System;
using UnityEngine;

public class CraftingRecipeCell : MonoBehaviour
{
	public UISprite Icon;

	private ICraftingDialog _dialog;

	public void Setup(ProtoInventoryItem item, ICraftingDialog dialog)
	{
		this._dialog = dialog;
		UIHelper.SetIcon(item.Icon, this.Icon, true, null);
	}

	private void OnAnimationComplete()
	{
		// Unity's overloaded null check is true once the object is destroyed, so a late callback
		// is only logged.
		if (this == null || base.gameObject == null)
		{
			SVDebugLog.SplunkLog(string.Concat(new object[]
			{
				"CraftingRecipeCell.OnAnimationComplete null: this=",
				this,
				" or this.gameObject=null"
			}), string.Empty, string.Empty, false, SVDebugLog.SplunkSampleId.Default);
			return;
		}
		if (this._dialog != null)
		{
			this._dialog.OnStartCraftingAnimationComplete();
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void FlyIn(Vector3 destination)
	{
		Vector3 position = base.transform.position;
		destination.z = position.z;
		// The middle waypoint sits 30% of the way from a to b; for example, start (0,0) and
		// destination (10,10) give (7,3).
		Vector3 a = new Vector3(destination.x, position.y, position.z);
		Vector3 b = new Vector3(position.x, destination.y, position.z);
		float t = 0.3f;
		Vector3[] path = new Vector3[]
		{
			base.transform.position,
			Vector3.Lerp(a, b, t),
			destination
		};
		Vector3 scale = new Vector3(0.5f, 0.5f, 0.5f);
		float num = 0.5f;
		ZTween.Sequence sequence = ZTween.CreateSequence(true);
		ZTween.Group group = sequence.AddGroup();
		group.PathTo(base.gameObject, path, num, ZTween.Ease.Linear, 0f, null, null);
		// Every timing argument is a fraction of num, so changing num rescales the whole flight.
		group.ScaleTo(base.gameObject, scale, num * 0.9f, ZTween.Ease.EaseInQuad, num * 0.1f, null, null);
		group.FadeTo(this.Icon.gameObject, 0f, num * 0.1f, ZTween.Ease.Linear, num * 0.8f, null, null);
		group.MoveTo(base.gameObject, new Vector3(-50000f, 0f, 0f), num * 0.1f, ZTween.Ease.EaseInQuad, num * 0.9f, null, null);
		// This callback, queued after the group, is what notifies the dialog and destroys the
		// cell.
		sequence.WaitFor(0f, delegate(object data)
		{
			this.OnAnimationComplete();
		}, null);
	}
}
