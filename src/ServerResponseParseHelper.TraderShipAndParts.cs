/*
 * Converts a decoded server response, held as nested Dictionary<string, object> maps and
 * List<object> arrays, into typed records: gacha step data, time-limited gacha entries, unit list
 * entries, trader ships and parts, arena parts with their strength data, item terms and premium
 * bonuses. A private _Core method reads each record's fields by key through the shared ParseInt,
 * ParseLong, ParseFloat, ParseByte and ParseString helpers. Public wrappers find a single object,
 * a list, or a list of lists under a key and call that Core once per element. One StringBuilder is
 * passed by ref through every call, and a wrapper that finds no value under its key appends a
 * "convert error" line to it. Nested records are parsed by calling another wrapper from inside a
 * Core.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// サーバ通信パース用ヘルパクラス
/// </summary>
public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Fills a jagged array from a list of lists stored under stName, such as a server value
	/// [[{...},{...}],[{...}]]. Each innermost object is handed to
	/// ParseStruct_SSvGachaStepupInfo_Core. Results go out only through the ref target, which is
	/// replaced with a new array rather than merged into the old one.
	/// </summary>
	public static void ParseStructArrayArray_SSvGachaStepupInfo(Dictionary<string, object> dictionary, string stName, ref SSvGachaStepupInfo[][] target, ref StringBuilder stringBuilder)
	{
		// The key check is the only guard against a missing entry. If the key is present, every
		// element of the value must already have the expected List or Dictionary shape, because
		// the casts below throw InvalidCastException on any other type.
		if (dictionary.ContainsKey(stName))
		{
			// The outer value must be a List<object> whose items are themselves List<object>; a
			// JSON object in this position fails the cast instead of being skipped.
			List<object> list = (List<object>)dictionary[stName];
			// The outer length comes straight from the list, so an empty server list yields a
			// zero-length array rather than null. Each row stays null until the loop below
			// allocates it.
			target = new SSvGachaStepupInfo[list.Count][];
			int i = 0;
			// The foreach performs the cast of each item to List<object>, so a non-list row throws
			// here. i tracks the row index because foreach gives no index of its own.
			foreach (List<object> innerList in list)
			{
				// Rows are sized separately, so the result is jagged. For [[a,b],[c]],
				// target.Length is 2, target[0].Length is 2 and target[1].Length is 1.
				target[i] = new SSvGachaStepupInfo[innerList.Count];
				int j = 0;
				foreach (object item in innerList)
				{
					// A fresh default instance is stored before the Core runs, so no field values
					// from any earlier contents of the slot remain. The Core then fills the slot
					// in place through ref.
					target[i][j] = new SSvGachaStepupInfo();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
					// Passing ref target[i][j] lets the Core write fields directly into the array
					// slot, which also works if the element type is a struct, where a copy would
					// otherwise be filled and lost.
					ParseStruct_SSvGachaStepupInfo_Core(subDictionary, ref target[i][j], ref stringBuilder);
					j++;
				}
				i++;
			}
			// The early return keeps the error line below from being written on success.
			return;
		}
		// Reached only when stName is absent, so the message names the missing key, for example
		// "convert error sub". target is left exactly as the caller passed it, which may be null.
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Reads the three numeric fields as integers and the remaining three as strings. The Core does
	/// no key check of its own and relies on each field helper to deal with an absent key.
	/// </summary>
	private static void ParseStruct_SSvGachaStepInfo_Core(Dictionary<string, object> dictionary, ref SSvGachaStepInfo target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "need_type", ref target.need_type, ref stringBuilder);
		ParseInt(dictionary, "need_item_id", ref target.need_item_id, ref stringBuilder);
		ParseInt(dictionary, "need_num", ref target.need_num, ref stringBuilder);
		ParseString(dictionary, "unit_num", ref target.unit_num, ref stringBuilder);
		ParseString(dictionary, "ssr_rate", ref target.ssr_rate, ref stringBuilder);
		ParseString(dictionary, "bonus", ref target.bonus, ref stringBuilder);
	}

	/// <summary>
	/// Single-object form: the value under stName must be a Dictionary&lt;string, object&gt;. Only
	/// that inner map is passed to the Core, so field names are looked up one level below the
	/// parent dictionary.
	/// </summary>
	public static void ParseStruct_SSvGachaStepInfo(Dictionary<string, object> dictionary, string stName, ref SSvGachaStepInfo target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// Replaces whatever the caller held with a new instance before parsing, so the result
			// never mixes old and new field values.
			target = new SSvGachaStepInfo();
			// A list or scalar stored under stName fails this cast with InvalidCastException
			// instead of producing an error line.
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvGachaStepInfo_Core(subDictionary, ref target, ref stringBuilder);
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Flat-list form: each element of the List&lt;object&gt; under stName must be a field map, and
	/// element k of the list becomes target[k].
	/// </summary>
	public static void ParseStructArray_SSvGachaStepInfo(Dictionary<string, object> dictionary, string stName, ref SSvGachaStepInfo[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			// The array is sized from Count before enumeration starts, so i stays within bounds as
			// long as the list is not changed during the loop, which the List enumerator would
			// reject with InvalidOperationException anyway.
			target = new SSvGachaStepInfo[list.Count];
			int i = 0;
			// An explicit enumerator inside using gives the same element order and disposal as
			// foreach over the list.
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				// i advances together with the enumerator, keeping output order identical to
				// server order: the third list element lands in target[2].
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					target[i] = new SSvGachaStepInfo();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)current;
					ParseStruct_SSvGachaStepInfo_Core(subDictionary, ref target[i], ref stringBuilder);
					i++;
				}
				// Returning from inside the using block still disposes the enumerator before the
				// method exits, and it skips the error line below.
				return;
			}
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Same two-level shape and rules as the SSvGachaStepupInfo list-of-lists parser above, applied
	/// to SSvGachaStepInfo through its Core.
	/// </summary>
	public static void ParseStructArrayArray_SSvGachaStepInfo(Dictionary<string, object> dictionary, string stName, ref SSvGachaStepInfo[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvGachaStepInfo[list.Count][];
			int i = 0;
			foreach (List<object> innerList in list)
			{
				target[i] = new SSvGachaStepInfo[innerList.Count];
				int j = 0;
				foreach (object item in innerList)
				{
					target[i][j] = new SSvGachaStepInfo();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
					ParseStruct_SSvGachaStepInfo_Core(subDictionary, ref target[i][j], ref stringBuilder);
					j++;
				}
				i++;
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Reads one unit list entry. Only "limit" goes through ParseLong, so it is stored as a long
	/// while every other numeric field is an int.
	/// </summary>
	private static void ParseStruct_SSvCrossomegaUnitList_Core(Dictionary<string, object> dictionary, ref SSvCrossomegaUnitList target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "base_id", ref target.base_id, ref stringBuilder);
		ParseInt(dictionary, "group_id", ref target.group_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "gold_num", ref target.gold_num, ref stringBuilder);
		ParseLong(dictionary, "limit", ref target.limit, ref stringBuilder);
		ParseInt(dictionary, "remain", ref target.remain, ref stringBuilder);
		ParseInt(dictionary, "sort", ref target.sort, ref stringBuilder);
	}

	/// <summary>
	/// Wraps the Core for a single entry stored as a map under stName; a missing key leaves target
	/// unchanged and logs the key.
	/// </summary>
	public static void ParseStruct_SSvCrossomegaUnitList(Dictionary<string, object> dictionary, string stName, ref SSvCrossomegaUnitList target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvCrossomegaUnitList();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvCrossomegaUnitList_Core(subDictionary, ref target, ref stringBuilder);
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Builds one array element per map in the list under stName, keeping server order.
	/// </summary>
	public static void ParseStructArray_SSvCrossomegaUnitList(Dictionary<string, object> dictionary, string stName, ref SSvCrossomegaUnitList[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvCrossomegaUnitList[list.Count];
			int i = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					target[i] = new SSvCrossomegaUnitList();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)current;
					ParseStruct_SSvCrossomegaUnitList_Core(subDictionary, ref target[i], ref stringBuilder);
					i++;
				}
				return;
			}
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Two-level variant: each row of the outer list is itself a list of entry maps, and rows may
	/// differ in length.
	/// </summary>
	public static void ParseStructArrayArray_SSvCrossomegaUnitList(Dictionary<string, object> dictionary, string stName, ref SSvCrossomegaUnitList[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvCrossomegaUnitList[list.Count][];
			int i = 0;
			foreach (List<object> innerList in list)
			{
				target[i] = new SSvCrossomegaUnitList[innerList.Count];
				int j = 0;
				foreach (object item in innerList)
				{
					target[i][j] = new SSvCrossomegaUnitList();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
					ParseStruct_SSvCrossomegaUnitList_Core(subDictionary, ref target[i][j], ref stringBuilder);
					j++;
				}
				i++;
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Reads a trader part's six integer fields in a fixed order; each one comes from its own key
	/// in the same map.
	/// </summary>
	private static void ParseStruct_SSvTraderParts_Core(Dictionary<string, object> dictionary, ref SSvTraderParts target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
		ParseInt(dictionary, "ma", ref target.ma, ref stringBuilder);
		ParseInt(dictionary, "mb", ref target.mb, ref stringBuilder);
		ParseInt(dictionary, "mc", ref target.mc, ref stringBuilder);
		ParseInt(dictionary, "md", ref target.md, ref stringBuilder);
	}

	/// <summary>
	/// Single-part wrapper; the part must be a nested map under stName.
	/// </summary>
	public static void ParseStruct_SSvTraderParts(Dictionary<string, object> dictionary, string stName, ref SSvTraderParts target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvTraderParts();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvTraderParts_Core(subDictionary, ref target, ref stringBuilder);
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Array wrapper for trader parts; an empty list gives an empty array, not null.
	/// </summary>
	public static void ParseStructArray_SSvTraderParts(Dictionary<string, object> dictionary, string stName, ref SSvTraderParts[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvTraderParts[list.Count];
			int i = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					target[i] = new SSvTraderParts();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)current;
					ParseStruct_SSvTraderParts_Core(subDictionary, ref target[i], ref stringBuilder);
					i++;
				}
				return;
			}
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Jagged-array wrapper for trader parts, with one inner array per inner list.
	/// </summary>
	public static void ParseStructArrayArray_SSvTraderParts(Dictionary<string, object> dictionary, string stName, ref SSvTraderParts[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvTraderParts[list.Count][];
			int i = 0;
			foreach (List<object> innerList in list)
			{
				target[i] = new SSvTraderParts[innerList.Count];
				int j = 0;
				foreach (object item in innerList)
				{
					target[i][j] = new SSvTraderParts();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
					ParseStruct_SSvTraderParts_Core(subDictionary, ref target[i][j], ref stringBuilder);
					j++;
				}
				i++;
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Reads a trader ship's seven integer fields; "ma" through "md" use the same keys as in the
	/// trader part records.
	/// </summary>
	private static void ParseStruct_SSvTraderShip_Core(Dictionary<string, object> dictionary, ref SSvTraderShip target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "uid", ref target.uid, ref stringBuilder);
		ParseInt(dictionary, "lv", ref target.lv, ref stringBuilder);
		ParseInt(dictionary, "ma", ref target.ma, ref stringBuilder);
		ParseInt(dictionary, "mb", ref target.mb, ref stringBuilder);
		ParseInt(dictionary, "mc", ref target.mc, ref stringBuilder);
		ParseInt(dictionary, "md", ref target.md, ref stringBuilder);
	}

	/// <summary>
	/// Single-ship wrapper that replaces target with a new instance before filling it.
	/// </summary>
	public static void ParseStruct_SSvTraderShip(Dictionary<string, object> dictionary, string stName, ref SSvTraderShip target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvTraderShip();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvTraderShip_Core(subDictionary, ref target, ref stringBuilder);
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Array wrapper for ships that keeps the list order.
	/// </summary>
	public static void ParseStructArray_SSvTraderShip(Dictionary<string, object> dictionary, string stName, ref SSvTraderShip[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvTraderShip[list.Count];
			int i = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					target[i] = new SSvTraderShip();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)current;
					ParseStruct_SSvTraderShip_Core(subDictionary, ref target[i], ref stringBuilder);
					i++;
				}
				return;
			}
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Jagged-array wrapper for ships.
	/// </summary>
	public static void ParseStructArrayArray_SSvTraderShip(Dictionary<string, object> dictionary, string stName, ref SSvTraderShip[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvTraderShip[list.Count][];
			int i = 0;
			foreach (List<object> innerList in list)
			{
				target[i] = new SSvTraderShip[innerList.Count];
				int j = 0;
				foreach (object item in innerList)
				{
					target[i][j] = new SSvTraderShip();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
					ParseStruct_SSvTraderShip_Core(subDictionary, ref target[i][j], ref stringBuilder);
					j++;
				}
				i++;
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Reads two fields; "rg_time" goes through ParseLong, so it keeps 64-bit range.
	/// </summary>
	private static void ParseStruct_SSvTimeLimitGacha_Core(Dictionary<string, object> dictionary, ref SSvTimeLimitGacha target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "gg_id", ref target.gg_id, ref stringBuilder);
		ParseLong(dictionary, "rg_time", ref target.rg_time, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper; the value under stName must be a map.
	/// </summary>
	public static void ParseStruct_SSvTimeLimitGacha(Dictionary<string, object> dictionary, string stName, ref SSvTimeLimitGacha target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvTimeLimitGacha();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvTimeLimitGacha_Core(subDictionary, ref target, ref stringBuilder);
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Array wrapper; each list element must be a map.
	/// </summary>
	public static void ParseStructArray_SSvTimeLimitGacha(Dictionary<string, object> dictionary, string stName, ref SSvTimeLimitGacha[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvTimeLimitGacha[list.Count];
			int i = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					target[i] = new SSvTimeLimitGacha();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)current;
					ParseStruct_SSvTimeLimitGacha_Core(subDictionary, ref target[i], ref stringBuilder);
					i++;
				}
				return;
			}
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Jagged-array wrapper with the same row-by-row sizing as the other list-of-lists parsers.
	/// </summary>
	public static void ParseStructArrayArray_SSvTimeLimitGacha(Dictionary<string, object> dictionary, string stName, ref SSvTimeLimitGacha[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvTimeLimitGacha[list.Count][];
			int i = 0;
			foreach (List<object> innerList in list)
			{
				target[i] = new SSvTimeLimitGacha[innerList.Count];
				int j = 0;
				foreach (object item in innerList)
				{
					target[i][j] = new SSvTimeLimitGacha();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
					ParseStruct_SSvTimeLimitGacha_Core(subDictionary, ref target[i][j], ref stringBuilder);
					j++;
				}
				i++;
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Reads an arena part's scalar fields, then its nested sub-part list. Fields are read in a
	/// fixed order and all of them come from the same map.
	/// </summary>
	private static void ParseStruct_SSvTraderArenaParts_Core(Dictionary<string, object> dictionary, ref SSvTraderArenaParts target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
		ParseInt(dictionary, "ma", ref target.ma, ref stringBuilder);
		ParseInt(dictionary, "mb", ref target.mb, ref stringBuilder);
		ParseInt(dictionary, "mc", ref target.mc, ref stringBuilder);
		ParseInt(dictionary, "md", ref target.md, ref stringBuilder);
		ParseInt(dictionary, "no", ref target.no, ref stringBuilder);
		ParseInt(dictionary, "equip", ref target.equip, ref stringBuilder);
		ParseInt(dictionary, "rarity", ref target.rarity, ref stringBuilder);
		ParseInt(dictionary, "attr", ref target.attr, ref stringBuilder);
		ParseInt(dictionary, "a_num", ref target.a_num, ref stringBuilder);
		ParseInt(dictionary, "a_type", ref target.a_type, ref stringBuilder);
		// "a_val" and "m_val" are read through ParseFloat, while their paired "a_type" and
		// "m_type" are integers.
		ParseFloat(dictionary, "a_val", ref target.a_val, ref stringBuilder);
		ParseInt(dictionary, "m_type", ref target.m_type, ref stringBuilder);
		ParseFloat(dictionary, "m_val", ref target.m_val, ref stringBuilder);
		// The nested list is looked up under "sub" inside this part's own map, not the parent's.
		// If it is absent, "convert error sub" is added to the shared builder, and target.sub
		// keeps the value it had in the freshly created part.
		ParseStructArray_SSvSubParts(dictionary, "sub", ref target.sub, ref stringBuilder);
	}

	/// <summary>
	/// Single arena part wrapper; the nested "sub" list is parsed along with the rest through the
	/// Core.
	/// </summary>
	public static void ParseStruct_SSvTraderArenaParts(Dictionary<string, object> dictionary, string stName, ref SSvTraderArenaParts target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvTraderArenaParts();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvTraderArenaParts_Core(subDictionary, ref target, ref stringBuilder);
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Array wrapper; every element gets its own sub-part list parsed through the Core.
	/// </summary>
	public static void ParseStructArray_SSvTraderArenaParts(Dictionary<string, object> dictionary, string stName, ref SSvTraderArenaParts[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvTraderArenaParts[list.Count];
			int i = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					target[i] = new SSvTraderArenaParts();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)current;
					ParseStruct_SSvTraderArenaParts_Core(subDictionary, ref target[i], ref stringBuilder);
					i++;
				}
				return;
			}
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Jagged-array wrapper. A missing "sub" in any element adds its own error line, so one call
	/// can log several lines.
	/// </summary>
	public static void ParseStructArrayArray_SSvTraderArenaParts(Dictionary<string, object> dictionary, string stName, ref SSvTraderArenaParts[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvTraderArenaParts[list.Count][];
			int i = 0;
			foreach (List<object> innerList in list)
			{
				target[i] = new SSvTraderArenaParts[innerList.Count];
				int j = 0;
				foreach (object item in innerList)
				{
					target[i][j] = new SSvTraderArenaParts();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
					ParseStruct_SSvTraderArenaParts_Core(subDictionary, ref target[i][j], ref stringBuilder);
					j++;
				}
				i++;
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Reads one sub-part: an integer type and a float value.
	/// </summary>
	private static void ParseStruct_SSvSubParts_Core(Dictionary<string, object> dictionary, ref SSvSubParts target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "s_type", ref target.s_type, ref stringBuilder);
		ParseFloat(dictionary, "s_val", ref target.s_val, ref stringBuilder);
	}

	/// <summary>
	/// Single sub-part wrapper; the value under stName must be a map.
	/// </summary>
	public static void ParseStruct_SSvSubParts(Dictionary<string, object> dictionary, string stName, ref SSvSubParts target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvSubParts();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvSubParts_Core(subDictionary, ref target, ref stringBuilder);
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Called from the arena part Core with stName "sub", so a missing list is reported under that
	/// name.
	/// </summary>
	public static void ParseStructArray_SSvSubParts(Dictionary<string, object> dictionary, string stName, ref SSvSubParts[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvSubParts[list.Count];
			int i = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					target[i] = new SSvSubParts();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)current;
					ParseStruct_SSvSubParts_Core(subDictionary, ref target[i], ref stringBuilder);
					i++;
				}
				return;
			}
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Jagged-array wrapper for sub-parts, sized row by row.
	/// </summary>
	public static void ParseStructArrayArray_SSvSubParts(Dictionary<string, object> dictionary, string stName, ref SSvSubParts[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvSubParts[list.Count][];
			int i = 0;
			foreach (List<object> innerList in list)
			{
				target[i] = new SSvSubParts[innerList.Count];
				int j = 0;
				foreach (object item in innerList)
				{
					target[i][j] = new SSvSubParts();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
					ParseStruct_SSvSubParts_Core(subDictionary, ref target[i][j], ref stringBuilder);
					j++;
				}
				i++;
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Reads one strength record of integer, byte and float fields in a fixed order.
	/// </summary>
	private static void ParseStruct_SSvArenaPartsStrength_Core(Dictionary<string, object> dictionary, ref SSvArenaPartsStrength target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "idx", ref target.idx, ref stringBuilder);
		ParseInt(dictionary, "lv", ref target.lv, ref stringBuilder);
		// "flg" is parsed through ParseByte, so it is held as a byte rather than an int.
		ParseByte(dictionary, "flg", ref target.flg, ref stringBuilder);
		ParseFloat(dictionary, "m_val", ref target.m_val, ref stringBuilder);
		// Four numbered pairs follow, each an integer "_type" read just before its float "_val".
		ParseInt(dictionary, "s1_type", ref target.s1_type, ref stringBuilder);
		ParseFloat(dictionary, "s1_val", ref target.s1_val, ref stringBuilder);
		ParseInt(dictionary, "s2_type", ref target.s2_type, ref stringBuilder);
		ParseFloat(dictionary, "s2_val", ref target.s2_val, ref stringBuilder);
		ParseInt(dictionary, "s3_type", ref target.s3_type, ref stringBuilder);
		ParseFloat(dictionary, "s3_val", ref target.s3_val, ref stringBuilder);
		ParseInt(dictionary, "s4_type", ref target.s4_type, ref stringBuilder);
		ParseFloat(dictionary, "s4_val", ref target.s4_val, ref stringBuilder);
		// The last three fields are plain integers.
		ParseInt(dictionary, "use_gold", ref target.use_gold, ref stringBuilder);
		ParseInt(dictionary, "prob", ref target.prob, ref stringBuilder);
		ParseInt(dictionary, "cp_prob", ref target.cp_prob, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper; the value under stName must be a map.
	/// </summary>
	public static void ParseStruct_SSvArenaPartsStrength(Dictionary<string, object> dictionary, string stName, ref SSvArenaPartsStrength target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvArenaPartsStrength();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvArenaPartsStrength_Core(subDictionary, ref target, ref stringBuilder);
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Array wrapper; element k of the list becomes target[k].
	/// </summary>
	public static void ParseStructArray_SSvArenaPartsStrength(Dictionary<string, object> dictionary, string stName, ref SSvArenaPartsStrength[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvArenaPartsStrength[list.Count];
			int i = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					target[i] = new SSvArenaPartsStrength();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)current;
					ParseStruct_SSvArenaPartsStrength_Core(subDictionary, ref target[i], ref stringBuilder);
					i++;
				}
				return;
			}
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Jagged-array wrapper, with one inner array per inner list.
	/// </summary>
	public static void ParseStructArrayArray_SSvArenaPartsStrength(Dictionary<string, object> dictionary, string stName, ref SSvArenaPartsStrength[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvArenaPartsStrength[list.Count][];
			int i = 0;
			foreach (List<object> innerList in list)
			{
				target[i] = new SSvArenaPartsStrength[innerList.Count];
				int j = 0;
				foreach (object item in innerList)
				{
					target[i][j] = new SSvArenaPartsStrength();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
					ParseStruct_SSvArenaPartsStrength_Core(subDictionary, ref target[i][j], ref stringBuilder);
					j++;
				}
				i++;
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Reads an item id as an int and "r_time" as a long.
	/// </summary>
	private static void ParseStruct_SSvItemTerm_Core(Dictionary<string, object> dictionary, ref SSvItemTerm target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "item_id", ref target.item_id, ref stringBuilder);
		ParseLong(dictionary, "r_time", ref target.r_time, ref stringBuilder);
	}

	/// <summary>
	/// Single item term wrapper; a missing key leaves target unchanged and logs the key.
	/// </summary>
	public static void ParseStruct_SSvItemTerm(Dictionary<string, object> dictionary, string stName, ref SSvItemTerm target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvItemTerm();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvItemTerm_Core(subDictionary, ref target, ref stringBuilder);
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Array wrapper; an empty server list yields an empty array.
	/// </summary>
	public static void ParseStructArray_SSvItemTerm(Dictionary<string, object> dictionary, string stName, ref SSvItemTerm[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvItemTerm[list.Count];
			int i = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					target[i] = new SSvItemTerm();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)current;
					ParseStruct_SSvItemTerm_Core(subDictionary, ref target[i], ref stringBuilder);
					i++;
				}
				return;
			}
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Jagged-array wrapper for item terms.
	/// </summary>
	public static void ParseStructArrayArray_SSvItemTerm(Dictionary<string, object> dictionary, string stName, ref SSvItemTerm[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvItemTerm[list.Count][];
			int i = 0;
			foreach (List<object> innerList in list)
			{
				target[i] = new SSvItemTerm[innerList.Count];
				int j = 0;
				foreach (object item in innerList)
				{
					target[i][j] = new SSvItemTerm();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
					ParseStruct_SSvItemTerm_Core(subDictionary, ref target[i][j], ref stringBuilder);
					j++;
				}
				i++;
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Reads two long fields, then the "prize" list from this record's own map through the
	/// SSvPrizepack array parser, which receives the same builder.
	/// </summary>
	private static void ParseStruct_SSvPremiumBonus_Core(Dictionary<string, object> dictionary, ref SSvPremiumBonus target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "offer_id", ref target.offer_id, ref stringBuilder);
		ParseLong(dictionary, "time", ref target.time, ref stringBuilder);
		// Because the prize list is parsed with the same builder, an absent "prize" key shows up
		// alongside any other errors from this parse.
		ParseStructArray_SSvPrizepack(dictionary, "prize", ref target.prize, ref stringBuilder);
	}

	/// <summary>
	/// Only a single-object wrapper exists for premium bonus here, so the value under stName must
	/// be one map and not a list.
	/// </summary>
	public static void ParseStruct_SSvPremiumBonus(Dictionary<string, object> dictionary, string stName, ref SSvPremiumBonus target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvPremiumBonus();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvPremiumBonus_Core(subDictionary, ref target, ref stringBuilder);
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}
}
