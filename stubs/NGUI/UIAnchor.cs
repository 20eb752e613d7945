// Stand-in for NGUI's UIAnchor: keeps its object at one side or corner of the screen (of the
// uiCamera's view), moved by pixelOffset screen pixels.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	public Camera uiCamera = null;
	public Side side = Side.Center;
	public Vector2 pixelOffset = Vector2.zero;

	void Update()
	{
		if (uiCamera == null) return;
		float x = 0.5f;
		float y = 0.5f;
		if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft) x = 0f;
		else if (side == Side.BottomRight || side == Side.Right || side == Side.TopRight) x = 1f;
		if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight) y = 0f;
		else if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight) y = 1f;

		Rect rect = uiCamera.pixelRect;
		Vector3 screen = new Vector3(rect.x + rect.width * x + pixelOffset.x, rect.y + rect.height * y + pixelOffset.y, uiCamera.WorldToScreenPoint(transform.position).z);
		Vector3 pos = uiCamera.ScreenToWorldPoint(screen);
		if (transform.position != pos) transform.position = pos;
	}
}
