using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared base for the sort and filter popups: the window reference and the on/off button sprites.
/// </summary>
public class SortAndFilterBase : MonoBehaviour
{
	protected enum LightType : int
	{
		ON,
		OFF,
	}

	protected const string DefaultSpriteName		= "cmnbtn_a_base_green";
	protected const string LightningSpriteName		= "cmnbtn_a_base_green_on";

	[SerializeField]
	protected WindowBase winBase;
	protected readonly Dictionary<LightType, string> lightDir = new Dictionary<LightType, string>
	{
		{LightType.ON,  LightningSpriteName},
		{LightType.OFF, DefaultSpriteName}
	};

	/// <summary>
	/// ライトをON・OFFする
	/// </summary>
	protected void SetLight(UISprite sp, LightType type)
	{
		// a sort type without a button (the guild list's default, LAST_STAGE_HIGH) has no sprite to light
		if (sp == null) return;
		string spriteName = DefaultSpriteName;
		// An unknown type leaves spriteName at null from TryGetValue, and the line after the if
		// assigns it regardless.
		if(lightDir.TryGetValue(type, out spriteName))
		{
			sp.spriteName = spriteName;
		}
		sp.spriteName = spriteName;
	}
}
