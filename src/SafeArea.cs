using UnityEngine;

public class SafeArea
{
	private static Vector2 SAFEAREA_IPHONEXR = new Vector2(88f, 42f);

	private static Vector2 SAFEAREA_IPHONEX_DEFAULT = new Vector2(132f, 63f);

	private static Vector2 AREA_IPHONEX_DEFAULT = new Vector2(2436f, 1125f);

	private static Rect? safeAreaCache = null;

	/// <summary>
	/// Insets both sides by the horizontal margin and only the bottom by the vertical one. With the
	/// defaults that is (132, 63, 2172, 1062).
	/// </summary>
	public static Rect DefaultSafeAreaRect => new Rect(DefaultSafeAreaSize.x, DefaultSafeAreaSize.y, DefaultScreenAreaSize.x - DefaultSafeAreaSize.x * 2f, DefaultScreenAreaSize.y - DefaultSafeAreaSize.y);

	public static Vector2 DefaultScreenAreaSize => AREA_IPHONEX_DEFAULT;

	public static Vector2 DefaultSafeAreaSize => SAFEAREA_IPHONEX_DEFAULT;

	public static bool CheckUseSafeArea()
	{
		Rect safeArea = GetSafeArea();
		if (safeArea.x == 0f)
		{
			return safeArea.y != 0f;
		}
		return true;
	}

	/// <summary>
	/// Computed once and cached for the process, so later screen size or orientation changes are
	/// not picked up.
	/// </summary>
	public static Rect GetSafeArea()
	{
		Rect? rect = safeAreaCache;
		if (rect.HasValue)
		{
			Rect? rect2 = safeAreaCache;
			return rect2.Value;
		}
		// Screen.height / 9 is integer division: with a height of 1125 this gives 124*16 = 1984,
		// not 2000. Screens wider than that get a centred 16:9 band, others the full screen.
		rect = ((!((float)(Screen.height / 9 * 16) < (float)Screen.width)) ? null : GetVirtualSafeArea());
		if (!rect.HasValue)
		{
			rect = new Rect(0f, 0f, Screen.width, Screen.height);
		}
		safeAreaCache = rect.Value;
		Rect? rect3 = safeAreaCache;
		return rect3.Value;
	}

	private static Rect? GetVirtualSafeArea()
	{
		float num = Screen.height / 9 * 16;
		if (num >= (float)Screen.width)
		{
			return null;
		}
		float num2 = (float)Screen.width - num;
		return new Rect(num2 / 2f, 0f, num, Screen.height);
	}

	public static Rect? GetDebugSafeArea()
	{
		return GetVirtualSafeArea();
	}

	public static Vector2 GetSafeAreaRatio(Rect? target = null)
	{
		Rect rect;
		if (!target.HasValue)
		{
			rect = GetSafeArea();
		}
		else
		{
			Rect? rect2 = target;
			rect = rect2.Value;
		}
		Rect rect3 = rect;
		// x is doubled to cover both side margins as a fraction of the width; y is taken over the
		// height. A zero width or height gives infinity or NaN.
		return new Vector2(rect3.x * 2f / rect3.width, rect3.y / rect3.height);
	}

	public static Rect GetArea()
	{
		Rect result = GetSafeArea();
		// Rebuilds a 16:9 width from the safe height, so the area stays centred even when the safe
		// rect is the full screen.
		float width = result.height / 9f * 16f;
		result.width = width;
		result.x = ((float)Screen.width - result.width) / 2f;
		return result;
	}

	private static Rect Round16X9(Rect target)
	{
		float num = target.height / 9f;
		float num2 = num * 16f;
		if (num2 > target.width)
		{
			num -= (num2 - (float)Screen.width) / 16f;
			target.height = num * 9f;
		}
		target.width = num * 16f;
		target.x = ((float)Screen.width - target.width) / 2f;
		target.y = (float)Screen.height - target.height;
		return target;
	}

	/// <summary>
	/// Scales the area into an 1136x640 layout, centred horizontally and aligned to the bottom. For
	/// example, 0.9 width and 0.9 height give (56.8, 64, 1022.4, 576).
	/// </summary>
	public static Rect GetArea1136x640()
	{
		float num = 0f;
		float num2 = 0f;
		float num3 = 0f;
		float num4 = 0f;
		Rect area = GetArea();
		float num5 = area.width / (float)Screen.width;
		float num6 = area.height / (float)Screen.height;
		num3 = 1136f * num5;
		num4 = 640f * num6;
		num = (1136f - num3) / 2f;
		num2 = 640f - num4;
		return new Rect(num, num2, num3, num4);
	}

	/// <summary>
	/// Adds to the existing offset each time it runs, so applying it twice to one anchor doubles
	/// the shift.
	/// </summary>
	public static void ApplyAnchorSafeArea(UIAnchor anchor_)
	{
		Rect area = GetArea();
		switch (anchor_.side)
		{
		case UIAnchor.Side.Bottom:
			anchor_.pixelOffset += new Vector2(0f, area.y);
			break;
		case UIAnchor.Side.BottomLeft:
			anchor_.pixelOffset += new Vector2(area.x, area.y);
			break;
		case UIAnchor.Side.BottomRight:
			anchor_.pixelOffset += new Vector2(-0f - area.x, area.y);
			break;
		case UIAnchor.Side.Center:
			anchor_.pixelOffset += new Vector2(0f, area.y / 2f);
			break;
		case UIAnchor.Side.Left:
			anchor_.pixelOffset += new Vector2(area.x, area.y / 2f);
			break;
		case UIAnchor.Side.Right:
			anchor_.pixelOffset += new Vector2(-0f - area.x, area.y / 2f);
			break;
		case UIAnchor.Side.Top:
			anchor_.pixelOffset += new Vector2(0f, 0f);
			break;
		case UIAnchor.Side.TopLeft:
			anchor_.pixelOffset += new Vector2(area.x, 0f);
			break;
		case UIAnchor.Side.TopRight:
			anchor_.pixelOffset += new Vector2(-0f - area.x, 0f);
			break;
		}
	}

	public static GameObject CreateFrameObject(Transform parent_)
	{
		GameObject gameObject = SystemFunction.Instantiate("Assets/WorkAssets/IPhoneX/root_iPhoneXFrame.prefab");
		gameObject.transform.parent = parent_;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		return gameObject;
	}
}
