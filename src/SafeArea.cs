/*
 * Computes the screen rectangle the UI should use and shifts anchors into it. GetSafeArea is
 * computed once and cached for the process: a centred 16:9 band on screens wider than 16:9,
 * otherwise the full screen. GetArea, GetArea1136x640 and ApplyAnchorSafeArea all build on that
 * cached rectangle, so screen size changes after the first call are not reflected.
 */
using UnityEngine;

public class SafeArea
{
	private static Vector2 SAFEAREA_IPHONEXR = new Vector2(88f, 42f);

	private static Vector2 SAFEAREA_IPHONEX_DEFAULT = new Vector2(132f, 63f);

	private static Vector2 AREA_IPHONEX_DEFAULT = new Vector2(2436f, 1125f);

	/// <summary>
	/// Filled on the first GetSafeArea call and never cleared in this class.
	/// </summary>
	private static Rect? safeAreaCache = null;

	/// <summary>
	/// With the defaults: x 132, y 63, width 2436 - 264 = 2172, height 1125 - 63 = 1062. Only one
	/// vertical inset is subtracted from the height.
	/// </summary>
	public static Rect DefaultSafeAreaRect => new Rect(DefaultSafeAreaSize.x, DefaultSafeAreaSize.y, DefaultScreenAreaSize.x - DefaultSafeAreaSize.x * 2f, DefaultScreenAreaSize.y - DefaultSafeAreaSize.y);

	public static Vector2 DefaultScreenAreaSize => AREA_IPHONEX_DEFAULT;

	public static Vector2 DefaultSafeAreaSize => SAFEAREA_IPHONEX_DEFAULT;

	/// <summary>
	/// With GetSafeArea's results, y is always 0 and x is nonzero only for the band, so this is
	/// true just on screens wider than 16:9.
	/// </summary>
	public static bool CheckUseSafeArea()
	{
		Rect safeArea = GetSafeArea();
		if (safeArea.x == 0f)
		{
			return safeArea.y != 0f;
		}
		return true;
	}

	public static Rect GetSafeArea()
	{
		Rect? rect = safeAreaCache;
		if (rect.HasValue)
		{
			return safeAreaCache.Value;
		}
		// Screen.height / 9 is integer division and truncates before the multiply. Height 1125
		// gives 125 * 16 = 2000, which is under width 2436, so the band is used.
		rect = ((!((float)(Screen.height / 9 * 16) < (float)Screen.width)) ? null : GetVirtualSafeArea());
		if (!rect.HasValue)
		{
			rect = new Rect(0f, 0f, Screen.width, Screen.height);
		}
		safeAreaCache = rect.Value;
		return safeAreaCache.Value;
	}

	/// <summary>
	/// Centres a full-height 16:9 band. On 2436x1125 the band is 2000 wide and starts at x (2436 -
	/// 2000) / 2 = 218.
	/// </summary>
	private static Rect? GetVirtualSafeArea()
	{
		float bandWidth = Screen.height / 9 * 16;
		if (bandWidth >= (float)Screen.width)
		{
			return null;
		}
		float margin = (float)Screen.width - bandWidth;
		return new Rect(margin / 2f, 0f, bandWidth, Screen.height);
	}

	public static Rect? GetDebugSafeArea()
	{
		return GetVirtualSafeArea();
	}

	/// <summary>
	/// Gives the total horizontal inset as a fraction of width and the vertical inset as a fraction
	/// of height. In the 2436x1125 case the result is 218 * 2 / 2000 = 0.218 and 0.
	/// </summary>
	public static Vector2 GetSafeAreaRatio(Rect? target = null)
	{
		Rect rect;
		if (!target.HasValue)
		{
			rect = GetSafeArea();
		}
		else
		{
			rect = target.Value;
		}
		return new Vector2(rect.x * 2f / rect.width, rect.y / rect.height);
	}

	/// <summary>
	/// Keeps the cached height and y, sets the width to 16:9 of that height and centres it. On a
	/// 1024x768 screen the width is 1365.33 and x is -170.67, so x goes negative on screens
	/// narrower than 16:9.
	/// </summary>
	public static Rect GetArea()
	{
		Rect result = GetSafeArea();
		result.width = result.height / 9f * 16f;
		result.x = ((float)Screen.width - result.width) / 2f;
		return result;
	}

	private static Rect Round16X9(Rect target)
	{
		float unit = target.height / 9f;
		float width = unit * 16f;
		if (width > target.width)
		{
			unit -= (width - (float)Screen.width) / 16f;
			target.height = unit * 9f;
		}
		target.width = unit * 16f;
		target.x = ((float)Screen.width - target.width) / 2f;
		target.y = (float)Screen.height - target.height;
		return target;
	}

	/// <summary>
	/// Scales the GetArea rectangle into StaticManager's base screen size, centred horizontally and
	/// bottom-aligned. An area 2000 wide on a 2436 screen keeps 0.821 of BASE_SCREEN_WIDTH.
	/// </summary>
	public static Rect GetArea1136x640()
	{
		float x = 0f;
		float y = 0f;
		float width = 0f;
		float height = 0f;
		Rect area = GetArea();
		float widthRatio = area.width / (float)Screen.width;
		float heightRatio = area.height / (float)Screen.height;
		width = StaticManager.BASE_SCREEN_WIDTH * widthRatio;
		height = StaticManager.BASE_SCREEN_HEIGHT * heightRatio;
		x = (StaticManager.BASE_SCREEN_WIDTH - width) / 2f;
		y = StaticManager.BASE_SCREEN_HEIGHT - height;
		return new Rect(x, y, width, height);
	}

	/// <summary>
	/// Adds the area's offsets to pixelOffset, with x negated for right-side anchors and y halved
	/// for vertically centred sides; top sides get no y shift. The offset is added, so calling this
	/// twice on one anchor applies it twice.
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

	/// <summary>
	/// Instantiates the frame prefab and parents it with zero local position and unit scale.
	/// </summary>
	public static GameObject CreateFrameObject(Transform parent_)
	{
		GameObject frameObj = SystemFunction.Instantiate("Assets/WorkAssets/IPhoneX/root_iPhoneXFrame.prefab");
		frameObj.transform.parent = parent_;
		frameObj.transform.localPosition = Vector3.zero;
		frameObj.transform.localScale = Vector3.one;
		return frameObj;
	}
}
