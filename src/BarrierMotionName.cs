/*
 * Holds the serialized motion names for a barrier's standby, hit and break states and maps an
 * eBarrierState value to the matching name.
 */
using System;
using UnityEngine;

[Serializable]
public class BarrierMotionName
{
	/// <summary>
	/// 待機モーション名
	/// </summary>
	public string Base = "Base";

	/// <summary>
	/// ヒットモーション名
	/// </summary>
	public string Hit  = "Hit";

	/// <summary>
	/// 破棄モーション名
	/// </summary>
	public string Break = "Break";
}

public static class BarrierStateExtensions
{
	public static string ToMotionName(this eBarrierState state, BarrierMotionName motionName)
	{
		switch (state)
		{
			case eBarrierState.Base:
				return motionName.Base;
			case eBarrierState.Hit:
				return motionName.Hit;
			case eBarrierState.Break:
				return motionName.Break;
		}

		// Any state outside the three handled cases yields an empty name.
		return string.Empty;
	}
}
