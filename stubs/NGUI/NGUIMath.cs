// Stand-in for NGUI's math helpers (NGUIMath), which no registry serves: the box that the widgets
// under a transform cover, each widget its width and height around its position.
using UnityEngine;

public static class NGUIMath
{
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>(false);
		if (widgets.Length == 0)
		{
			return new Bounds(trans.position, Vector3.zero);
		}
		var bounds = new Bounds(widgets[0].transform.position, Vector3.zero);
		foreach (UIWidget widget in widgets)
		{
			Vector3 half = new Vector3(widget.width * 0.5f, widget.height * 0.5f, 0f);
			bounds.Encapsulate(widget.transform.position - half);
			bounds.Encapsulate(widget.transform.position + half);
		}
		return bounds;
	}
}
