/*
 * Extension helpers for bit-flag enums. CalcBit shifts 1 by the member's hash code, which is its
 * underlying value for int enums. BitFlgEnumParse returns the power-of-two members whose bits are
 * set in the mask. ToEnum casts an int, and IsLow checks for a "_LOW" suffix.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class SoartAndFilterBaseExtention
{
	public static int CalcBit(this Enum target)
	{
		return 1 << target.GetHashCode();
	}

	public static List<TYPE> BitFlgEnumParse<TYPE>(this int target)
	{
		List<TYPE> list = new List<TYPE>();
		Array values = Enum.GetValues(typeof(TYPE));
		foreach (TYPE item in values)
		{
			int num = item.GetHashCode();
			// A zero-valued member passes the power-of-two test but never the mask test, so it is
			// never returned.
			if ((num & (num - 1)) == 0 && (target & num) != 0)
			{
				list.Add(item);
			}
		}
		return list;
	}

	public static TYPE ToEnum<TYPE>(this int target)
	{
		return (TYPE)Enum.ToObject(typeof(TYPE), target);
	}

	public static bool IsLow(this SortAndFilterDef.UnitSortType target)
	{
		return target.ToString().EndsWith("_LOW");
	}
}
