// Stand-in for NGUI's NGUIMath: the interface's geometry helpers.
using UnityEngine;

public static class NGUIMath
{
	/// Where the pivot sits within a widget's rectangle: (0,0) bottom left, (1,1) top right.
	internal static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}

	/// The bounds, in trans's own space, of the rectangles of the widgets on trans and under it
	/// (enabled ones on active objects, unless considerInactive).
	public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive)
	{
		UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>(considerInactive);
		bool found = false;
		Vector3 min = Vector3.zero;
		Vector3 max = Vector3.zero;
		for (int i = 0; i < widgets.Length; ++i)
		{
			UIWidget w = widgets[i];
			if (!considerInactive && !w.enabled) continue;
			Vector3[] corners = w.localCorners;
			for (int j = 0; j < 4; ++j)
			{
				Vector3 v = trans.InverseTransformPoint(w.transform.TransformPoint(corners[j]));
				if (!found)
				{
					min = v;
					max = v;
					found = true;
				}
				else
				{
					min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
					max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
				}
			}
		}
		if (!found) return new Bounds(Vector3.zero, Vector3.zero);
		Bounds b = new Bounds(min, Vector3.zero);
		b.Encapsulate(max);
		return b;
	}

	/// A rectangle in pixels of a texture (y from the top) as texture coordinates (0 to 1, y up).
	public static Rect ConvertToTexCoords(Rect rect, int width, int height)
	{
		Rect final = rect;
		if (width != 0f && height != 0f)
		{
			final.xMin = rect.xMin / width;
			final.xMax = rect.xMax / width;
			final.yMin = 1f - rect.yMax / height;
			final.yMax = 1f - rect.yMin / height;
		}
		return final;
	}
}
