/*
 * Converts nested Dictionary<string, object> and List<object> values into filled record instances
 * of several types. Each record type has a private _Core method that reads its fields by key
 * through shared Parse helpers. Three public entry points per type look up a named entry and build
 * one record, a one-dimensional array or a jagged array, and they hand every element to that same
 * _Core. A missing named entry is reported as a "convert error" line in the shared StringBuilder
 * rather than thrown, while a value of the wrong shape makes a cast throw. The card-experience
 * record nests: its _Core fills three fields through the array entry point of SSvCardExp, which is
 * defined further down.
 */
using System.Collections.Generic;
using System.Text;

public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Looks up stName and, when it is present, replaces target with a fresh instance filled from
	/// the nested dictionary. When stName is absent it appends one error line and leaves target
	/// exactly as the caller passed it.
	/// </summary>
	public static void ParseStruct_SSvMessageSerifBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMessageSerifBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			// The reset comes before filling, so any field the nested dictionary lacks keeps the
			// fresh instance's default instead of a value left from an earlier parse into the same
			// variable.
			target = new SSvMessageSerifBaseData ();
			// The entry must be a Dictionary<string, object>; any other type makes this cast throw
			// InvalidCastException, which is not caught here, unlike a missing key. A null entry
			// passes the cast as null and is handed on unchanged.
			var dict = (Dictionary<string, object>)dictionary [stName];
			ParseStruct_SSvMessageSerifBaseData_Core (dict, ref target, ref stringBuilder);
		} else {
			// For example, a missing key "x" appends the text "convert error x" followed by a line
			// terminator, and nothing else is recorded for this call.
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds a one-dimensional array from a List&lt;object&gt; whose items are nested
	/// dictionaries. Element order follows list order because count rises by exactly one per item.
	/// </summary>
	public static void ParseStructArray_SSvMessageSerifBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMessageSerifBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			// The array is sized before the loop, so an empty list yields a zero-length array
			// rather than null. Because target is replaced here, if a later item's cast throws,
			// the caller's variable already holds this partly filled array.
			target = new SSvMessageSerifBaseData[list.Count];
			var count = 0;
			foreach (var valueObject in list) {
				target [count] = new SSvMessageSerifBaseData ();
				// Every list item must itself be a Dictionary<string, object>; a mismatched item
				// throws here, after earlier slots have been filled.
				var dict = (Dictionary<string, object>)valueObject;
				// Passing the array slot by ref lets the core method write straight into
				// target[count].
				ParseStruct_SSvMessageSerifBaseData_Core (dict, ref target [count], ref stringBuilder);
				++count;
			}
		} else {
			// On a missing key the caller's array reference is untouched, whether it was null or
			// an older array.
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds a jagged array from a list of rows, where each row is a list of dictionaries. For
	/// example, [[d1, d2], [d3]] gives target[0] of length 2 and target[1] of length 1.
	/// </summary>
	public static void ParseStructArrayArray_SSvMessageSerifBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMessageSerifBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvMessageSerifBaseData[list.Count][];
			var count0 = 0;
			// Declaring the loop variable as List<object> makes foreach cast each row, so a row of
			// any other type throws InvalidCastException.
			foreach (List<object> row in list) {
				// Each row is allocated at its own length, so rows may differ in size; an empty
				// row gives a zero-length inner array.
				target [count0] = new SSvMessageSerifBaseData[row.Count];
				var count1 = 0;
				foreach (var valueObject in row) {
					target [count0][count1] = new SSvMessageSerifBaseData ();
					var dict = (Dictionary<string, object>)valueObject;
					// count0 selects the row and count1 the column, and count1 restarts at zero
					// for every row.
					ParseStruct_SSvMessageSerifBaseData_Core (dict, ref target [count0][count1], ref stringBuilder);
					++count1;
				}
				++count0;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads "id" as an int and "message" as a string, in that order, so whatever the helpers
	/// append to stringBuilder follows this key order.
	/// </summary>
	static void ParseStruct_SSvMessageGekitaiBaseData_Core(Dictionary<string, object> dictionary, ref SSvMessageGekitaiBaseData target, ref StringBuilder stringBuilder)
	{
		ParseInt (dictionary, "id", ref target.id, ref stringBuilder);
		ParseString (dictionary, "message", ref target.message, ref stringBuilder);
	}

	/// <summary>
	/// Every public wrapper in this file repeats the same lookup, cast and error line with only the
	/// record type changed, so a change to that rule has to be made in each copy.
	/// </summary>
	public static void ParseStruct_SSvMessageGekitaiBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMessageGekitaiBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			target = new SSvMessageGekitaiBaseData ();
			var dict = (Dictionary<string, object>)dictionary [stName];
			ParseStruct_SSvMessageGekitaiBaseData_Core (dict, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// For example, a list of three dictionaries gives an array of length 3, with target[2] filled
	/// from the third dictionary.
	/// </summary>
	public static void ParseStructArray_SSvMessageGekitaiBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMessageGekitaiBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvMessageGekitaiBaseData[list.Count];
			var count = 0;
			foreach (var valueObject in list) {
				target [count] = new SSvMessageGekitaiBaseData ();
				var dict = (Dictionary<string, object>)valueObject;
				ParseStruct_SSvMessageGekitaiBaseData_Core (dict, ref target [count], ref stringBuilder);
				++count;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// A list that holds no rows gives an outer array of length 0 and never enters the row loop.
	/// </summary>
	public static void ParseStructArrayArray_SSvMessageGekitaiBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMessageGekitaiBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvMessageGekitaiBaseData[list.Count][];
			var count0 = 0;
			foreach (List<object> row in list) {
				target [count0] = new SSvMessageGekitaiBaseData[row.Count];
				var count1 = 0;
				foreach (var valueObject in row) {
					target [count0][count1] = new SSvMessageGekitaiBaseData ();
					var dict = (Dictionary<string, object>)valueObject;
					ParseStruct_SSvMessageGekitaiBaseData_Core (dict, ref target [count0][count1], ref stringBuilder);
					++count1;
				}
				++count0;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Each of the three keys is expected to hold a list of dictionaries, and
	/// ParseStructArray_SSvCardExp turns each of those lists into an SSvCardExp array. If one key
	/// is missing, only that key gets an error line and keeps its current value, and the other two
	/// still parse.
	/// </summary>
	static void ParseStruct_SSvCardExpBaseData_Core(Dictionary<string, object> dictionary, ref SSvCardExpBaseData target, ref StringBuilder stringBuilder)
	{
		// The keys are read in the order "little", "normal", "many", so any error lines for them
		// appear in that order.
		ParseStructArray_SSvCardExp (dictionary, "little", ref target.little, ref stringBuilder);
		ParseStructArray_SSvCardExp (dictionary, "normal", ref target.normal, ref stringBuilder);
		ParseStructArray_SSvCardExp (dictionary, "many", ref target.many, ref stringBuilder);
	}

	/// <summary>
	/// Because target is reset first, an absent "normal" list leaves target.normal at the default
	/// of a new SSvCardExpBaseData rather than at an array from a previous parse.
	/// </summary>
	public static void ParseStruct_SSvCardExpBaseData(Dictionary<string, object> dictionary, string stName, ref SSvCardExpBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			target = new SSvCardExpBaseData ();
			var dict = (Dictionary<string, object>)dictionary [stName];
			ParseStruct_SSvCardExpBaseData_Core (dict, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Each element goes through the nested core above, so one item can append up to three error
	/// lines, one for each of its missing lists.
	/// </summary>
	public static void ParseStructArray_SSvCardExpBaseData(Dictionary<string, object> dictionary, string stName, ref SSvCardExpBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvCardExpBaseData[list.Count];
			var count = 0;
			foreach (var valueObject in list) {
				target [count] = new SSvCardExpBaseData ();
				var dict = (Dictionary<string, object>)valueObject;
				ParseStruct_SSvCardExpBaseData_Core (dict, ref target [count], ref stringBuilder);
				++count;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// The inner rows hold whole card-experience records, and each record carries its own three
	/// nested arrays.
	/// </summary>
	public static void ParseStructArrayArray_SSvCardExpBaseData(Dictionary<string, object> dictionary, string stName, ref SSvCardExpBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvCardExpBaseData[list.Count][];
			var count0 = 0;
			foreach (List<object> row in list) {
				target [count0] = new SSvCardExpBaseData[row.Count];
				var count1 = 0;
				foreach (var valueObject in row) {
					target [count0][count1] = new SSvCardExpBaseData ();
					var dict = (Dictionary<string, object>)valueObject;
					ParseStruct_SSvCardExpBaseData_Core (dict, ref target [count0][count1], ref stringBuilder);
					++count1;
				}
				++count0;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads the "lv" and "exp" ints. This is the per-element reader both for standalone SSvCardExp
	/// values and for the three lists inside SSvCardExpBaseData.
	/// </summary>
	static void ParseStruct_SSvCardExp_Core(Dictionary<string, object> dictionary, ref SSvCardExp target, ref StringBuilder stringBuilder)
	{
		ParseInt (dictionary, "lv", ref target.lv, ref stringBuilder);
		ParseInt (dictionary, "exp", ref target.exp, ref stringBuilder);
	}

	public static void ParseStruct_SSvCardExp(Dictionary<string, object> dictionary, string stName, ref SSvCardExp target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			target = new SSvCardExp ();
			var dict = (Dictionary<string, object>)dictionary [stName];
			ParseStruct_SSvCardExp_Core (dict, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// When SSvCardExpBaseData's core calls this, dictionary is that record's own dictionary. For
	/// example, "little" holding two dictionaries gives target.little a length of 2.
	/// </summary>
	public static void ParseStructArray_SSvCardExp(Dictionary<string, object> dictionary, string stName, ref SSvCardExp[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvCardExp[list.Count];
			var count = 0;
			foreach (var valueObject in list) {
				target [count] = new SSvCardExp ();
				var dict = (Dictionary<string, object>)valueObject;
				ParseStruct_SSvCardExp_Core (dict, ref target [count], ref stringBuilder);
				++count;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// It follows the same row-by-row pattern as the other jagged builders, with each cell holding
	/// one lv/exp pair.
	/// </summary>
	public static void ParseStructArrayArray_SSvCardExp(Dictionary<string, object> dictionary, string stName, ref SSvCardExp[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvCardExp[list.Count][];
			var count0 = 0;
			foreach (List<object> row in list) {
				target [count0] = new SSvCardExp[row.Count];
				var count1 = 0;
				foreach (var valueObject in row) {
					target [count0][count1] = new SSvCardExp ();
					var dict = (Dictionary<string, object>)valueObject;
					ParseStruct_SSvCardExp_Core (dict, ref target [count0][count1], ref stringBuilder);
					++count1;
				}
				++count0;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads five ints, then "cont_rel" through ParseIntArray. That is the only field in this file
	/// read as an array of plain values rather than of records.
	/// </summary>
	static void ParseStruct_SSvUserRankBaseData_Core(Dictionary<string, object> dictionary, ref SSvUserRankBaseData target, ref StringBuilder stringBuilder)
	{
		ParseInt (dictionary, "rank", ref target.rank, ref stringBuilder);
		ParseInt (dictionary, "exp", ref target.exp, ref stringBuilder);
		ParseInt (dictionary, "sta", ref target.sta, ref stringBuilder);
		ParseInt (dictionary, "cost", ref target.cost, ref stringBuilder);
		ParseInt (dictionary, "fri", ref target.fri, ref stringBuilder);
		// A ref argument must match the parameter type exactly, so cont_rel's declared type is
		// bound to ParseIntArray's signature.
		ParseIntArray (dictionary, "cont_rel", ref target.cont_rel, ref stringBuilder);
	}

	/// <summary>
	/// A missing key leaves the caller's rank record untouched and adds one error line.
	/// </summary>
	public static void ParseStruct_SSvUserRankBaseData(Dictionary<string, object> dictionary, string stName, ref SSvUserRankBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			target = new SSvUserRankBaseData ();
			var dict = (Dictionary<string, object>)dictionary [stName];
			ParseStruct_SSvUserRankBaseData_Core (dict, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// List order is kept, so target[i] comes from the i-th dictionary in the list.
	/// </summary>
	public static void ParseStructArray_SSvUserRankBaseData(Dictionary<string, object> dictionary, string stName, ref SSvUserRankBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvUserRankBaseData[list.Count];
			var count = 0;
			foreach (var valueObject in list) {
				target [count] = new SSvUserRankBaseData ();
				var dict = (Dictionary<string, object>)valueObject;
				ParseStruct_SSvUserRankBaseData_Core (dict, ref target [count], ref stringBuilder);
				++count;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Each cell is filled independently, and nothing here checks that the rows have equal lengths.
	/// </summary>
	public static void ParseStructArrayArray_SSvUserRankBaseData(Dictionary<string, object> dictionary, string stName, ref SSvUserRankBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvUserRankBaseData[list.Count][];
			var count0 = 0;
			foreach (List<object> row in list) {
				target [count0] = new SSvUserRankBaseData[row.Count];
				var count1 = 0;
				foreach (var valueObject in row) {
					target [count0][count1] = new SSvUserRankBaseData ();
					var dict = (Dictionary<string, object>)valueObject;
					ParseStruct_SSvUserRankBaseData_Core (dict, ref target [count0][count1], ref stringBuilder);
					++count1;
				}
				++count0;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads nine keys. "start" and "end" go through ParseLong while the other numbers use
	/// ParseInt. Because ref arguments must match exactly, changing the type of one of these fields
	/// also means changing the helper it is read with.
	/// </summary>
	static void ParseStruct_SSvBannerBaseData_Core(Dictionary<string, object> dictionary, ref SSvBannerBaseData target, ref StringBuilder stringBuilder)
	{
		ParseInt (dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt (dictionary, "disp_type", ref target.disp_type, ref stringBuilder);
		ParseString (dictionary, "image", ref target.image, ref stringBuilder);
		ParseInt (dictionary, "action_type", ref target.action_type, ref stringBuilder);
		ParseString (dictionary, "action_param", ref target.action_param, ref stringBuilder);
		ParseInt (dictionary, "wk_start", ref target.wk_start, ref stringBuilder);
		ParseInt (dictionary, "wk_end", ref target.wk_end, ref stringBuilder);
		ParseLong (dictionary, "start", ref target.start, ref stringBuilder);
		ParseLong (dictionary, "end", ref target.end, ref stringBuilder);
	}

	/// <summary>
	/// It resets target to a new SSvBannerBaseData before reading, so keys absent from the
	/// dictionary yield that instance's defaults.
	/// </summary>
	public static void ParseStruct_SSvBannerBaseData(Dictionary<string, object> dictionary, string stName, ref SSvBannerBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			target = new SSvBannerBaseData ();
			var dict = (Dictionary<string, object>)dictionary [stName];
			ParseStruct_SSvBannerBaseData_Core (dict, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// An empty list yields a zero-length banner array, which callers can tell apart from the
	/// unchanged value left by a missing key.
	/// </summary>
	public static void ParseStructArray_SSvBannerBaseData(Dictionary<string, object> dictionary, string stName, ref SSvBannerBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvBannerBaseData[list.Count];
			var count = 0;
			foreach (var valueObject in list) {
				target [count] = new SSvBannerBaseData ();
				var dict = (Dictionary<string, object>)valueObject;
				ParseStruct_SSvBannerBaseData_Core (dict, ref target [count], ref stringBuilder);
				++count;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Both row and cell order follow the source lists.
	/// </summary>
	public static void ParseStructArrayArray_SSvBannerBaseData(Dictionary<string, object> dictionary, string stName, ref SSvBannerBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvBannerBaseData[list.Count][];
			var count0 = 0;
			foreach (List<object> row in list) {
				target [count0] = new SSvBannerBaseData[row.Count];
				var count1 = 0;
				foreach (var valueObject in row) {
					target [count0][count1] = new SSvBannerBaseData ();
					var dict = (Dictionary<string, object>)valueObject;
					ParseStruct_SSvBannerBaseData_Core (dict, ref target [count0][count1], ref stringBuilder);
					++count1;
				}
				++count0;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads seven keys and uses the same int/long split as the banner reader. "pri" and "msg"
	/// appear only here.
	/// </summary>
	static void ParseStruct_SSvTelopMessageBaseData_Core(Dictionary<string, object> dictionary, ref SSvTelopMessageBaseData target, ref StringBuilder stringBuilder)
	{
		ParseInt (dictionary, "disp_type", ref target.disp_type, ref stringBuilder);
		ParseInt (dictionary, "pri", ref target.pri, ref stringBuilder);
		ParseString (dictionary, "msg", ref target.msg, ref stringBuilder);
		ParseInt (dictionary, "wk_start", ref target.wk_start, ref stringBuilder);
		ParseInt (dictionary, "wk_end", ref target.wk_end, ref stringBuilder);
		ParseLong (dictionary, "start", ref target.start, ref stringBuilder);
		ParseLong (dictionary, "end", ref target.end, ref stringBuilder);
	}

	/// <summary>
	/// The behaviour on a missing key matches the other single-record wrappers: one error line, and
	/// target is left as passed.
	/// </summary>
	public static void ParseStruct_SSvTelopMessageBaseData(Dictionary<string, object> dictionary, string stName, ref SSvTelopMessageBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			target = new SSvTelopMessageBaseData ();
			var dict = (Dictionary<string, object>)dictionary [stName];
			ParseStruct_SSvTelopMessageBaseData_Core (dict, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// A non-dictionary item throws at the cast below after earlier slots are already filled.
	/// </summary>
	public static void ParseStructArray_SSvTelopMessageBaseData(Dictionary<string, object> dictionary, string stName, ref SSvTelopMessageBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvTelopMessageBaseData[list.Count];
			var count = 0;
			foreach (var valueObject in list) {
				target [count] = new SSvTelopMessageBaseData ();
				var dict = (Dictionary<string, object>)valueObject;
				ParseStruct_SSvTelopMessageBaseData_Core (dict, ref target [count], ref stringBuilder);
				++count;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Rows are sized one at a time from each inner list's Count.
	/// </summary>
	public static void ParseStructArrayArray_SSvTelopMessageBaseData(Dictionary<string, object> dictionary, string stName, ref SSvTelopMessageBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvTelopMessageBaseData[list.Count][];
			var count0 = 0;
			foreach (List<object> row in list) {
				target [count0] = new SSvTelopMessageBaseData[row.Count];
				var count1 = 0;
				foreach (var valueObject in row) {
					target [count0][count1] = new SSvTelopMessageBaseData ();
					var dict = (Dictionary<string, object>)valueObject;
					ParseStruct_SSvTelopMessageBaseData_Core (dict, ref target [count0][count1], ref stringBuilder);
					++count1;
				}
				++count0;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads thirteen keys in order, two of them as strings ("topic", "hint") and eleven as ints.
	/// </summary>
	static void ParseStruct_SSvMissionBaseData_Core(Dictionary<string, object> dictionary, ref SSvMissionBaseData target, ref StringBuilder stringBuilder)
	{
		ParseInt (dictionary, "m_id", ref target.m_id, ref stringBuilder);
		ParseString (dictionary, "topic", ref target.topic, ref stringBuilder);
		ParseString (dictionary, "hint", ref target.hint, ref stringBuilder);
		ParseInt (dictionary, "c_val", ref target.c_val, ref stringBuilder);
		ParseInt (dictionary, "attr", ref target.attr, ref stringBuilder);
		ParseInt (dictionary, "mtype", ref target.mtype, ref stringBuilder);
		ParseInt (dictionary, "ctype", ref target.ctype, ref stringBuilder);
		ParseInt (dictionary, "param", ref target.param, ref stringBuilder);
		ParseInt (dictionary, "p_id", ref target.p_id, ref stringBuilder);
		ParseInt (dictionary, "r_id1", ref target.r_id1, ref stringBuilder);
		ParseInt (dictionary, "r_id2", ref target.r_id2, ref stringBuilder);
		ParseInt (dictionary, "r_id3", ref target.r_id3, ref stringBuilder);
		ParseInt (dictionary, "tran", ref target.tran, ref stringBuilder);
	}

	/// <summary>
	/// The fresh instance means r_id1 through r_id3 that are missing from the dictionary keep their
	/// default values.
	/// </summary>
	public static void ParseStruct_SSvMissionBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMissionBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			target = new SSvMissionBaseData ();
			var dict = (Dictionary<string, object>)dictionary [stName];
			ParseStruct_SSvMissionBaseData_Core (dict, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Each list item is parsed by the thirteen-key reader above.
	/// </summary>
	public static void ParseStructArray_SSvMissionBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMissionBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvMissionBaseData[list.Count];
			var count = 0;
			foreach (var valueObject in list) {
				target [count] = new SSvMissionBaseData ();
				var dict = (Dictionary<string, object>)valueObject;
				ParseStruct_SSvMissionBaseData_Core (dict, ref target [count], ref stringBuilder);
				++count;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// A row that is not a List&lt;object&gt; throws before any of its cells are allocated.
	/// </summary>
	public static void ParseStructArrayArray_SSvMissionBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMissionBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvMissionBaseData[list.Count][];
			var count0 = 0;
			foreach (List<object> row in list) {
				target [count0] = new SSvMissionBaseData[row.Count];
				var count1 = 0;
				foreach (var valueObject in row) {
					target [count0][count1] = new SSvMissionBaseData ();
					var dict = (Dictionary<string, object>)valueObject;
					ParseStruct_SSvMissionBaseData_Core (dict, ref target [count0][count1], ref stringBuilder);
					++count1;
				}
				++count0;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads ten keys. Seven key names are shared with the mission reader above, but the two
	/// readers are separate, so an edit to a shared key has to be made in both.
	/// </summary>
	static void ParseStruct_SSvMissionPremiumBaseData_Core(Dictionary<string, object> dictionary, ref SSvMissionPremiumBaseData target, ref StringBuilder stringBuilder)
	{
		ParseInt (dictionary, "m_id", ref target.m_id, ref stringBuilder);
		ParseString (dictionary, "topic", ref target.topic, ref stringBuilder);
		ParseString (dictionary, "hint", ref target.hint, ref stringBuilder);
		ParseInt (dictionary, "ptype", ref target.ptype, ref stringBuilder);
		ParseInt (dictionary, "ctype", ref target.ctype, ref stringBuilder);
		ParseInt (dictionary, "c_val", ref target.c_val, ref stringBuilder);
		ParseInt (dictionary, "p_id", ref target.p_id, ref stringBuilder);
		ParseInt (dictionary, "pp_id", ref target.pp_id, ref stringBuilder);
		ParseInt (dictionary, "pp_num", ref target.pp_num, ref stringBuilder);
		ParseInt (dictionary, "tran", ref target.tran, ref stringBuilder);
	}

	/// <summary>
	/// Same lookup and reset as the other wrappers, specialised for SSvMissionPremiumBaseData.
	/// </summary>
	public static void ParseStruct_SSvMissionPremiumBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMissionPremiumBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			target = new SSvMissionPremiumBaseData ();
			var dict = (Dictionary<string, object>)dictionary [stName];
			ParseStruct_SSvMissionPremiumBaseData_Core (dict, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// The array length equals the list's Count when the loop starts.
	/// </summary>
	public static void ParseStructArray_SSvMissionPremiumBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMissionPremiumBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvMissionPremiumBaseData[list.Count];
			var count = 0;
			foreach (var valueObject in list) {
				target [count] = new SSvMissionPremiumBaseData ();
				var dict = (Dictionary<string, object>)valueObject;
				ParseStruct_SSvMissionPremiumBaseData_Core (dict, ref target [count], ref stringBuilder);
				++count;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Each cell gets its own fresh instance before being filled in place through its ref slot.
	/// </summary>
	public static void ParseStructArrayArray_SSvMissionPremiumBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMissionPremiumBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvMissionPremiumBaseData[list.Count][];
			var count0 = 0;
			foreach (List<object> row in list) {
				target [count0] = new SSvMissionPremiumBaseData[row.Count];
				var count1 = 0;
				foreach (var valueObject in row) {
					target [count0][count1] = new SSvMissionPremiumBaseData ();
					var dict = (Dictionary<string, object>)valueObject;
					ParseStruct_SSvMissionPremiumBaseData_Core (dict, ref target [count0][count1], ref stringBuilder);
					++count1;
				}
				++count0;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads five keys, with "name" as the only string field; the ints include "open_qid", "gacha1"
	/// and "gacha2".
	/// </summary>
	static void ParseStruct_SSvSakabaBaseData_Core(Dictionary<string, object> dictionary, ref SSvSakabaBaseData target, ref StringBuilder stringBuilder)
	{
		ParseInt (dictionary, "id", ref target.id, ref stringBuilder);
		ParseString (dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt (dictionary, "open_qid", ref target.open_qid, ref stringBuilder);
		ParseInt (dictionary, "gacha1", ref target.gacha1, ref stringBuilder);
		ParseInt (dictionary, "gacha2", ref target.gacha2, ref stringBuilder);
	}

	/// <summary>
	/// A missing key adds one error line and keeps the caller's value.
	/// </summary>
	public static void ParseStruct_SSvSakabaBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSakabaBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			target = new SSvSakabaBaseData ();
			var dict = (Dictionary<string, object>)dictionary [stName];
			ParseStruct_SSvSakabaBaseData_Core (dict, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Each dictionary in the list yields one record, in list order.
	/// </summary>
	public static void ParseStructArray_SSvSakabaBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSakabaBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvSakabaBaseData[list.Count];
			var count = 0;
			foreach (var valueObject in list) {
				target [count] = new SSvSakabaBaseData ();
				var dict = (Dictionary<string, object>)valueObject;
				ParseStruct_SSvSakabaBaseData_Core (dict, ref target [count], ref stringBuilder);
				++count;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// The outer length comes from the number of rows and each inner length from that row's item
	/// count.
	/// </summary>
	public static void ParseStructArrayArray_SSvSakabaBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSakabaBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary [stName];
			target = new SSvSakabaBaseData[list.Count][];
			var count0 = 0;
			foreach (List<object> row in list) {
				target [count0] = new SSvSakabaBaseData[row.Count];
				var count1 = 0;
				foreach (var valueObject in row) {
					target [count0][count1] = new SSvSakabaBaseData ();
					var dict = (Dictionary<string, object>)valueObject;
					ParseStruct_SSvSakabaBaseData_Core (dict, ref target [count0][count1], ref stringBuilder);
					++count1;
				}
				++count0;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

}
