/*
 * Static wrappers that return Unity's current screen width and height in pixels.
 */
using UnityEngine;

public class ScreenInfo {

	public ScreenInfo()
	{
	}
	
	public static int GetRenderScreenWidth()
	{
		return Screen.width;
	}
	
	public static int GetRenderScreenHeight()
	{
		return Screen.height;
	}
}
