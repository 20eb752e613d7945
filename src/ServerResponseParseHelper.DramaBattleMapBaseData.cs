/*
 * Converts decoded server data, held as nested Dictionary<string,object> and List<object> values,
 * into typed records, plain arrays and jagged arrays of those records. Each record type has one
 * private Core method that reads its keys straight into the fields of the target it is given. It
 * also has public wrappers for a single record, a list of records and a list of lists; each
 * wrapper looks up stName, allocates the result, then hands each element to the Core. One
 * StringBuilder goes through every call, and each wrapper adds a "convert error" line to it when
 * its key is absent.
 */
using System.Collections.Generic;

public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Builds a jagged array from a list of lists of records, giving each row its own length. Each
	/// leaf is filled by the CharaQuest Core method, which must be visible to this partial class.
	/// </summary>
	public static void ParseStructArrayArray_SSvCharaQuestBaseData(Dictionary<string,object> dictionary, string stName, ref SSvCharaQuestBaseData[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		// A missing key appends one error line and leaves target exactly as the caller passed it,
		// so an earlier array survives rather than becoming null.
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			// The outer length comes from the outer list. For example, [[a,b],[c]] gives two rows.
			// A value that is not a List<object> throws InvalidCastException here instead of being
			// logged.
			target = new SSvCharaQuestBaseData[tableL1.Count][];
			int tableL1Idx = 0;
			// The loop variable's type forces an explicit cast of each row. A row that is not a
			// List<object> throws; a null row fails on Count in the next line.
			foreach(List<object> tableL2 in tableL1)
			{
				// Each row is sized by its own list, so for [[a,b],[c]] target[0].Length is 2 and
				// target[1].Length is 1.
				target[tableL1Idx] = new SSvCharaQuestBaseData[tableL2.Count];
				int tableL2Idx = 0;				
				foreach(object tableL3 in tableL2)
				{
					// A fresh instance is stored before parsing, so fields whose keys are absent
					// keep their default values rather than carrying anything over from an earlier
					// parse.
					target[tableL1Idx][tableL2Idx] = new SSvCharaQuestBaseData();
					Dictionary<string,object> dictTableL3 = (Dictionary<string,object>)tableL3;
					// The element is passed by ref, so the Core writes directly into the array
					// slot. The column index moves only after the call and restarts at 0 for each
					// row.
					ParseStruct_SSvCharaQuestBaseData_Core(dictTableL3, ref target[tableL1Idx][tableL2Idx], ref stringBuilder); tableL2Idx++;
				}
				tableL1Idx++;
			}
		}
		else
		{
			// The line names the key that was looked up. Callers can read the builder afterwards
			// to see which top-level keys were absent.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Fills one record from a flat dictionary, one key per field. A ref argument must match the
	/// parameter type exactly, so each helper is chosen to suit its field. Changing a field's type
	/// means switching to the matching Parse helper.
	/// </summary>
	private static void ParseStruct_SSvQuestSeihaBaseData_Core(Dictionary<string,object> dictionary, ref SSvQuestSeihaBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "story_id", ref target.story_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "group_id", ref target.group_id, ref stringBuilder);
		ParseInt(dictionary, "quest_num", ref target.quest_num, ref stringBuilder);
		ParseInt(dictionary, "x_grid", ref target.x_grid, ref stringBuilder);
		ParseInt(dictionary, "y_grid", ref target.y_grid, ref stringBuilder);
		ParseInt(dictionary, "red_core", ref target.red_core, ref stringBuilder);
		ParseInt(dictionary, "blue_core", ref target.blue_core, ref stringBuilder);
		ParseInt(dictionary, "yellow_core", ref target.yellow_core, ref stringBuilder);
		ParseInt(dictionary, "rainbow_core", ref target.rainbow_core, ref stringBuilder);
		ParseInt(dictionary, "square", ref target.square, ref stringBuilder);
		ParseInt(dictionary, "minimap_type", ref target.minimap_type, ref stringBuilder);
		ParseInt(dictionary, "map", ref target.map, ref stringBuilder);
		// stamina and lv use the short helper, which is unlike the int fields around them, so the
		// matching fields must be short for this ref call to compile.
		ParseShort(dictionary, "stamina", ref target.stamina, ref stringBuilder);
		ParseShort(dictionary, "lv", ref target.lv, ref stringBuilder);
		ParseInt(dictionary, "enemy_id", ref target.enemy_id, ref stringBuilder);
		ParseInt(dictionary, "stage_id", ref target.stage_id, ref stringBuilder);
		ParseInt(dictionary, "rule", ref target.rule, ref stringBuilder);
		ParseInt(dictionary, "grid", ref target.grid, ref stringBuilder);
		ParseInt(dictionary, "con", ref target.con, ref stringBuilder);
		ParseInt(dictionary, "prize_type", ref target.prize_type, ref stringBuilder);
		ParseInt(dictionary, "prize_id", ref target.prize_id, ref stringBuilder);
		ParseInt(dictionary, "prize_num", ref target.prize_num, ref stringBuilder);
		ParseInt(dictionary, "sp_id", ref target.sp_id, ref stringBuilder);
		ParseInt(dictionary, "btl_cnt", ref target.btl_cnt, ref stringBuilder);
	}


	/// <summary>
	/// Reads one record stored as a nested dictionary under stName. A present key always replaces
	/// target with a new instance. A missing key only logs.
	/// </summary>
	public static void ParseStruct_SSvQuestSeihaBaseData(Dictionary<string,object> dictionary, string stName, ref SSvQuestSeihaBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			// The new instance is created before the cast, so a value of the wrong shape still
			// throws on the next line after target has been replaced.
			target = new SSvQuestSeihaBaseData();
			// A null value under the key casts to null, and that null is then handed to the Core.
			Dictionary<string,object> subDict = (Dictionary<string,object>)dictionary[stName];
			ParseStruct_SSvQuestSeihaBaseData_Core(subDict, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Turns a list of dictionaries into an array of the same length and order. An empty list gives
	/// a zero-length array and no error line.
	/// </summary>
	public static void ParseStructArray_SSvQuestSeihaBaseData(Dictionary<string,object> dictionary, string stName, ref SSvQuestSeihaBaseData[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			// The array is allocated to the list's count before any element is parsed, so an
			// exception partway through leaves later slots unset in the new array.
			target = new SSvQuestSeihaBaseData[tableL1.Count];
			int tableL1Idx = 0;
			foreach(object tableL2 in tableL1)
			{
				target[tableL1Idx] = new SSvQuestSeihaBaseData();
				Dictionary<string,object> dictTableL2 = (Dictionary<string,object>)tableL2;
				// The index advances only after the Core has filled the slot, which keeps
				// target[i] aligned with the i-th list entry.
				ParseStruct_SSvQuestSeihaBaseData_Core(dictTableL2, ref target[tableL1Idx], ref stringBuilder); tableL1Idx++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Follows the same two-level walk as the jagged CharaQuest parser. The outer list gives rows,
	/// each inner list gives that row's records, and each leaf dictionary is filled by the Seiha
	/// Core.
	/// </summary>
	public static void ParseStructArrayArray_SSvQuestSeihaBaseData(Dictionary<string,object> dictionary, string stName, ref SSvQuestSeihaBaseData[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			target = new SSvQuestSeihaBaseData[tableL1.Count][];
			int tableL1Idx = 0;
			// Rows are cast one by one, so one bad row throws and stops the walk after earlier
			// rows have been filled.
			foreach(List<object> tableL2 in tableL1)
			{
				target[tableL1Idx] = new SSvQuestSeihaBaseData[tableL2.Count];
				int tableL2Idx = 0;				
				foreach(object tableL3 in tableL2)
				{
					target[tableL1Idx][tableL2Idx] = new SSvQuestSeihaBaseData();
					Dictionary<string,object> dictTableL3 = (Dictionary<string,object>)tableL3;
					ParseStruct_SSvQuestSeihaBaseData_Core(dictTableL3, ref target[tableL1Idx][tableL2Idx], ref stringBuilder); tableL2Idx++;
				}
				tableL1Idx++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads four keys into one scenario record, with id and group as int, seq as short and product
	/// as string.
	/// </summary>
	private static void ParseStruct_SSvQuestScenarioBaseData_Core(Dictionary<string,object> dictionary, ref SSvQuestScenarioBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "group", ref target.group, ref stringBuilder);
		// seq goes through the short helper, so its field must be short to satisfy the ref
		// parameter.
		ParseShort(dictionary, "seq", ref target.seq, ref stringBuilder);
		ParseString(dictionary, "product", ref target.product, ref stringBuilder);
	}


	/// <summary>
	/// The single-record wrapper for scenarios has the same contract: replace and fill when the key
	/// exists, otherwise log stName and leave target alone.
	/// </summary>
	public static void ParseStruct_SSvQuestScenarioBaseData(Dictionary<string,object> dictionary, string stName, ref SSvQuestScenarioBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			target = new SSvQuestScenarioBaseData();
			Dictionary<string,object> subDict = (Dictionary<string,object>)dictionary[stName];
			ParseStruct_SSvQuestScenarioBaseData_Core(subDict, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Produces an array of scenario records in list order. Each entry must itself be a
	/// Dictionary&lt;string,object&gt;, or the cast inside the loop throws.
	/// </summary>
	public static void ParseStructArray_SSvQuestScenarioBaseData(Dictionary<string,object> dictionary, string stName, ref SSvQuestScenarioBaseData[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			target = new SSvQuestScenarioBaseData[tableL1.Count];
			int tableL1Idx = 0;
			foreach(object tableL2 in tableL1)
			{
				target[tableL1Idx] = new SSvQuestScenarioBaseData();
				Dictionary<string,object> dictTableL2 = (Dictionary<string,object>)tableL2;
				ParseStruct_SSvQuestScenarioBaseData_Core(dictTableL2, ref target[tableL1Idx], ref stringBuilder); tableL1Idx++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged version for scenarios. The result's row count and row lengths mirror the nested lists
	/// exactly.
	/// </summary>
	public static void ParseStructArrayArray_SSvQuestScenarioBaseData(Dictionary<string,object> dictionary, string stName, ref SSvQuestScenarioBaseData[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			target = new SSvQuestScenarioBaseData[tableL1.Count][];
			int tableL1Idx = 0;
			foreach(List<object> tableL2 in tableL1)
			{
				target[tableL1Idx] = new SSvQuestScenarioBaseData[tableL2.Count];
				int tableL2Idx = 0;				
				foreach(object tableL3 in tableL2)
				{
					target[tableL1Idx][tableL2Idx] = new SSvQuestScenarioBaseData();
					Dictionary<string,object> dictTableL3 = (Dictionary<string,object>)tableL3;
					ParseStruct_SSvQuestScenarioBaseData_Core(dictTableL3, ref target[tableL1Idx][tableL2Idx], ref stringBuilder); tableL2Idx++;
				}
				tableL1Idx++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Fills a guest record from nine int keys, with no short, float or string fields in this
	/// record.
	/// </summary>
	private static void ParseStruct_SSvSpGuestBaseData_Core(Dictionary<string,object> dictionary, ref SSvSpGuestBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "unit_id", ref target.unit_id, ref stringBuilder);
		ParseInt(dictionary, "hp", ref target.hp, ref stringBuilder);
		ParseInt(dictionary, "atk", ref target.atk, ref stringBuilder);
		ParseInt(dictionary, "df", ref target.df, ref stringBuilder);
		ParseInt(dictionary, "agi", ref target.agi, ref stringBuilder);
		ParseInt(dictionary, "f_no", ref target.f_no, ref stringBuilder);
		ParseInt(dictionary, "m_no", ref target.m_no, ref stringBuilder);
		ParseInt(dictionary, "fo_flg", ref target.fo_flg, ref stringBuilder);
	}


	/// <summary>
	/// Single guest record under stName. The nested value must be a dictionary, not a list.
	/// </summary>
	public static void ParseStruct_SSvSpGuestBaseData(Dictionary<string,object> dictionary, string stName, ref SSvSpGuestBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			target = new SSvSpGuestBaseData();
			Dictionary<string,object> subDict = (Dictionary<string,object>)dictionary[stName];
			ParseStruct_SSvSpGuestBaseData_Core(subDict, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array of guest records, one per dictionary in the list, in the same order.
	/// </summary>
	public static void ParseStructArray_SSvSpGuestBaseData(Dictionary<string,object> dictionary, string stName, ref SSvSpGuestBaseData[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			target = new SSvSpGuestBaseData[tableL1.Count];
			int tableL1Idx = 0;
			foreach(object tableL2 in tableL1)
			{
				target[tableL1Idx] = new SSvSpGuestBaseData();
				Dictionary<string,object> dictTableL2 = (Dictionary<string,object>)tableL2;
				ParseStruct_SSvSpGuestBaseData_Core(dictTableL2, ref target[tableL1Idx], ref stringBuilder); tableL1Idx++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged guest records. Rows may differ in length, and an empty inner list yields an empty row
	/// rather than a null one.
	/// </summary>
	public static void ParseStructArrayArray_SSvSpGuestBaseData(Dictionary<string,object> dictionary, string stName, ref SSvSpGuestBaseData[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			target = new SSvSpGuestBaseData[tableL1.Count][];
			int tableL1Idx = 0;
			foreach(List<object> tableL2 in tableL1)
			{
				target[tableL1Idx] = new SSvSpGuestBaseData[tableL2.Count];
				int tableL2Idx = 0;				
				foreach(object tableL3 in tableL2)
				{
					target[tableL1Idx][tableL2Idx] = new SSvSpGuestBaseData();
					Dictionary<string,object> dictTableL3 = (Dictionary<string,object>)tableL3;
					ParseStruct_SSvSpGuestBaseData_Core(dictTableL3, ref target[tableL1Idx][tableL2Idx], ref stringBuilder); tableL2Idx++;
				}
				tableL1Idx++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Campaign record made of int keys, a string name and a float param.
	/// </summary>
	private static void ParseStruct_SSvCampaignBaseData_Core(Dictionary<string,object> dictionary, ref SSvCampaignBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "ctype", ref target.ctype, ref stringBuilder);
		ParseInt(dictionary, "qtype", ref target.qtype, ref stringBuilder);
		ParseInt(dictionary, "sid", ref target.sid, ref stringBuilder);
		// param goes through the float helper, so its field must be float for the ref call to
		// compile.
		ParseFloat(dictionary, "param", ref target.param, ref stringBuilder);
	}


	/// <summary>
	/// Single campaign record. The target is replaced only when stName is present.
	/// </summary>
	public static void ParseStruct_SSvCampaignBaseData(Dictionary<string,object> dictionary, string stName, ref SSvCampaignBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			target = new SSvCampaignBaseData();
			Dictionary<string,object> subDict = (Dictionary<string,object>)dictionary[stName];
			ParseStruct_SSvCampaignBaseData_Core(subDict, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array of campaign records sized to the list. A missing key keeps the caller's previous array
	/// and adds one error line.
	/// </summary>
	public static void ParseStructArray_SSvCampaignBaseData(Dictionary<string,object> dictionary, string stName, ref SSvCampaignBaseData[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			target = new SSvCampaignBaseData[tableL1.Count];
			int tableL1Idx = 0;
			foreach(object tableL2 in tableL1)
			{
				target[tableL1Idx] = new SSvCampaignBaseData();
				Dictionary<string,object> dictTableL2 = (Dictionary<string,object>)tableL2;
				ParseStruct_SSvCampaignBaseData_Core(dictTableL2, ref target[tableL1Idx], ref stringBuilder); tableL1Idx++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged campaign records, built by the same row-then-column walk used for the other types.
	/// </summary>
	public static void ParseStructArrayArray_SSvCampaignBaseData(Dictionary<string,object> dictionary, string stName, ref SSvCampaignBaseData[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			target = new SSvCampaignBaseData[tableL1.Count][];
			int tableL1Idx = 0;
			foreach(List<object> tableL2 in tableL1)
			{
				target[tableL1Idx] = new SSvCampaignBaseData[tableL2.Count];
				int tableL2Idx = 0;				
				foreach(object tableL3 in tableL2)
				{
					target[tableL1Idx][tableL2Idx] = new SSvCampaignBaseData();
					Dictionary<string,object> dictTableL3 = (Dictionary<string,object>)tableL3;
					ParseStruct_SSvCampaignBaseData_Core(dictTableL3, ref target[tableL1Idx][tableL2Idx], ref stringBuilder); tableL2Idx++;
				}
				tableL1Idx++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads id, timing and story. The unit variant below reads the same three keys into a separate
	/// type.
	/// </summary>
	private static void ParseStruct_SSvDramaBaseData_Core(Dictionary<string,object> dictionary, ref SSvDramaBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "timing", ref target.timing, ref stringBuilder);
		ParseString(dictionary, "story", ref target.story, ref stringBuilder);
	}


	/// <summary>
	/// Single drama record from the dictionary under stName.
	/// </summary>
	public static void ParseStruct_SSvDramaBaseData(Dictionary<string,object> dictionary, string stName, ref SSvDramaBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			target = new SSvDramaBaseData();
			Dictionary<string,object> subDict = (Dictionary<string,object>)dictionary[stName];
			ParseStruct_SSvDramaBaseData_Core(subDict, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array of drama records in list order.
	/// </summary>
	public static void ParseStructArray_SSvDramaBaseData(Dictionary<string,object> dictionary, string stName, ref SSvDramaBaseData[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			target = new SSvDramaBaseData[tableL1.Count];
			int tableL1Idx = 0;
			foreach(object tableL2 in tableL1)
			{
				target[tableL1Idx] = new SSvDramaBaseData();
				Dictionary<string,object> dictTableL2 = (Dictionary<string,object>)tableL2;
				ParseStruct_SSvDramaBaseData_Core(dictTableL2, ref target[tableL1Idx], ref stringBuilder); tableL1Idx++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged drama records. For [[x],[],[y,z]] the row lengths are 1, 0 and 2.
	/// </summary>
	public static void ParseStructArrayArray_SSvDramaBaseData(Dictionary<string,object> dictionary, string stName, ref SSvDramaBaseData[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			target = new SSvDramaBaseData[tableL1.Count][];
			int tableL1Idx = 0;
			foreach(List<object> tableL2 in tableL1)
			{
				target[tableL1Idx] = new SSvDramaBaseData[tableL2.Count];
				int tableL2Idx = 0;				
				foreach(object tableL3 in tableL2)
				{
					target[tableL1Idx][tableL2Idx] = new SSvDramaBaseData();
					Dictionary<string,object> dictTableL3 = (Dictionary<string,object>)tableL3;
					ParseStruct_SSvDramaBaseData_Core(dictTableL3, ref target[tableL1Idx][tableL2Idx], ref stringBuilder); tableL2Idx++;
				}
				tableL1Idx++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Has the same three keys as the drama Core, but fills SSvDramaUnitBaseData, so the two cannot
	/// share a Core method.
	/// </summary>
	private static void ParseStruct_SSvDramaUnitBaseData_Core(Dictionary<string,object> dictionary, ref SSvDramaUnitBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "timing", ref target.timing, ref stringBuilder);
		ParseString(dictionary, "story", ref target.story, ref stringBuilder);
	}


	/// <summary>
	/// Single unit-drama record. A missing key logs stName and keeps target.
	/// </summary>
	public static void ParseStruct_SSvDramaUnitBaseData(Dictionary<string,object> dictionary, string stName, ref SSvDramaUnitBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			target = new SSvDramaUnitBaseData();
			Dictionary<string,object> subDict = (Dictionary<string,object>)dictionary[stName];
			ParseStruct_SSvDramaUnitBaseData_Core(subDict, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array of unit-drama records, one per list entry.
	/// </summary>
	public static void ParseStructArray_SSvDramaUnitBaseData(Dictionary<string,object> dictionary, string stName, ref SSvDramaUnitBaseData[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			target = new SSvDramaUnitBaseData[tableL1.Count];
			int tableL1Idx = 0;
			foreach(object tableL2 in tableL1)
			{
				target[tableL1Idx] = new SSvDramaUnitBaseData();
				Dictionary<string,object> dictTableL2 = (Dictionary<string,object>)tableL2;
				ParseStruct_SSvDramaUnitBaseData_Core(dictTableL2, ref target[tableL1Idx], ref stringBuilder); tableL1Idx++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged unit-drama records. Each inner list becomes one row of its own length.
	/// </summary>
	public static void ParseStructArrayArray_SSvDramaUnitBaseData(Dictionary<string,object> dictionary, string stName, ref SSvDramaUnitBaseData[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			target = new SSvDramaUnitBaseData[tableL1.Count][];
			int tableL1Idx = 0;
			foreach(List<object> tableL2 in tableL1)
			{
				target[tableL1Idx] = new SSvDramaUnitBaseData[tableL2.Count];
				int tableL2Idx = 0;				
				foreach(object tableL3 in tableL2)
				{
					target[tableL1Idx][tableL2Idx] = new SSvDramaUnitBaseData();
					Dictionary<string,object> dictTableL3 = (Dictionary<string,object>)tableL3;
					ParseStruct_SSvDramaUnitBaseData_Core(dictTableL3, ref target[tableL1Idx][tableL2Idx], ref stringBuilder); tableL2Idx++;
				}
				tableL1Idx++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Mapchip record with int id, type and hp, a string model and three float keys.
	/// </summary>
	private static void ParseStruct_SSvBattleMapchipBaseData_Core(Dictionary<string,object> dictionary, ref SSvBattleMapchipBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ParseString(dictionary, "model", ref target.model, ref stringBuilder);
		ParseInt(dictionary, "hp", ref target.hp, ref stringBuilder);
		// agi, dmg and rcv use the float helper, while hp just above uses int, so the field types
		// differ within this one record.
		ParseFloat(dictionary, "agi", ref target.agi, ref stringBuilder);
		ParseFloat(dictionary, "dmg", ref target.dmg, ref stringBuilder);
		ParseFloat(dictionary, "rcv", ref target.rcv, ref stringBuilder);
	}


	/// <summary>
	/// Single mapchip record from the nested dictionary under stName.
	/// </summary>
	public static void ParseStruct_SSvBattleMapchipBaseData(Dictionary<string,object> dictionary, string stName, ref SSvBattleMapchipBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			target = new SSvBattleMapchipBaseData();
			Dictionary<string,object> subDict = (Dictionary<string,object>)dictionary[stName];
			ParseStruct_SSvBattleMapchipBaseData_Core(subDict, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array of mapchip records in list order.
	/// </summary>
	public static void ParseStructArray_SSvBattleMapchipBaseData(Dictionary<string,object> dictionary, string stName, ref SSvBattleMapchipBaseData[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			target = new SSvBattleMapchipBaseData[tableL1.Count];
			int tableL1Idx = 0;
			foreach(object tableL2 in tableL1)
			{
				target[tableL1Idx] = new SSvBattleMapchipBaseData();
				Dictionary<string,object> dictTableL2 = (Dictionary<string,object>)tableL2;
				ParseStruct_SSvBattleMapchipBaseData_Core(dictTableL2, ref target[tableL1Idx], ref stringBuilder); tableL1Idx++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged mapchip records. Rows follow the inner lists one for one.
	/// </summary>
	public static void ParseStructArrayArray_SSvBattleMapchipBaseData(Dictionary<string,object> dictionary, string stName, ref SSvBattleMapchipBaseData[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			target = new SSvBattleMapchipBaseData[tableL1.Count][];
			int tableL1Idx = 0;
			foreach(List<object> tableL2 in tableL1)
			{
				target[tableL1Idx] = new SSvBattleMapchipBaseData[tableL2.Count];
				int tableL2Idx = 0;				
				foreach(object tableL3 in tableL2)
				{
					target[tableL1Idx][tableL2Idx] = new SSvBattleMapchipBaseData();
					Dictionary<string,object> dictTableL3 = (Dictionary<string,object>)tableL3;
					ParseStruct_SSvBattleMapchipBaseData_Core(dictTableL3, ref target[tableL1Idx][tableL2Idx], ref stringBuilder); tableL2Idx++;
				}
				tableL1Idx++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Mapset record with two int ids, col and line as short, and four int arrays.
	/// </summary>
	private static void ParseStruct_SSvBattleMapsetBaseData_Core(Dictionary<string,object> dictionary, ref SSvBattleMapsetBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "atlas_id", ref target.atlas_id, ref stringBuilder);
		ParseShort(dictionary, "col", ref target.col, ref stringBuilder);
		ParseShort(dictionary, "line", ref target.line, ref stringBuilder);
		// The four chips keys use the array helper, so each target field is an int array. How an
		// absent or wrongly shaped key is handled is left to that helper.
		ParseIntArray(dictionary, "chips1", ref target.chips1, ref stringBuilder);
		ParseIntArray(dictionary, "chips2", ref target.chips2, ref stringBuilder);
		ParseIntArray(dictionary, "chips3", ref target.chips3, ref stringBuilder);
		ParseIntArray(dictionary, "chips4", ref target.chips4, ref stringBuilder);
	}


	/// <summary>
	/// Single mapset record under stName.
	/// </summary>
	public static void ParseStruct_SSvBattleMapsetBaseData(Dictionary<string,object> dictionary, string stName, ref SSvBattleMapsetBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			target = new SSvBattleMapsetBaseData();
			Dictionary<string,object> subDict = (Dictionary<string,object>)dictionary[stName];
			ParseStruct_SSvBattleMapsetBaseData_Core(subDict, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array of mapset records. Each element gets its own new instance before its fields are read.
	/// </summary>
	public static void ParseStructArray_SSvBattleMapsetBaseData(Dictionary<string,object> dictionary, string stName, ref SSvBattleMapsetBaseData[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			target = new SSvBattleMapsetBaseData[tableL1.Count];
			int tableL1Idx = 0;
			foreach(object tableL2 in tableL1)
			{
				target[tableL1Idx] = new SSvBattleMapsetBaseData();
				Dictionary<string,object> dictTableL2 = (Dictionary<string,object>)tableL2;
				ParseStruct_SSvBattleMapsetBaseData_Core(dictTableL2, ref target[tableL1Idx], ref stringBuilder); tableL1Idx++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged mapset records, with each leaf filled in place through a ref to its slot.
	/// </summary>
	public static void ParseStructArrayArray_SSvBattleMapsetBaseData(Dictionary<string,object> dictionary, string stName, ref SSvBattleMapsetBaseData[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			target = new SSvBattleMapsetBaseData[tableL1.Count][];
			int tableL1Idx = 0;
			foreach(List<object> tableL2 in tableL1)
			{
				target[tableL1Idx] = new SSvBattleMapsetBaseData[tableL2.Count];
				int tableL2Idx = 0;				
				foreach(object tableL3 in tableL2)
				{
					target[tableL1Idx][tableL2Idx] = new SSvBattleMapsetBaseData();
					Dictionary<string,object> dictTableL3 = (Dictionary<string,object>)tableL3;
					ParseStruct_SSvBattleMapsetBaseData_Core(dictTableL3, ref target[tableL1Idx][tableL2Idx], ref stringBuilder); tableL2Idx++;
				}
				tableL1Idx++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Title record with an int id and a string title.
	/// </summary>
	private static void ParseStruct_SSvMessageTitleBaseData_Core(Dictionary<string,object> dictionary, ref SSvMessageTitleBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseString(dictionary, "title", ref target.title, ref stringBuilder);
	}


	/// <summary>
	/// Single title record. The target is replaced only when the key is present.
	/// </summary>
	public static void ParseStruct_SSvMessageTitleBaseData(Dictionary<string,object> dictionary, string stName, ref SSvMessageTitleBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			target = new SSvMessageTitleBaseData();
			Dictionary<string,object> subDict = (Dictionary<string,object>)dictionary[stName];
			ParseStruct_SSvMessageTitleBaseData_Core(subDict, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array of title records, sized to and ordered like the list.
	/// </summary>
	public static void ParseStructArray_SSvMessageTitleBaseData(Dictionary<string,object> dictionary, string stName, ref SSvMessageTitleBaseData[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			target = new SSvMessageTitleBaseData[tableL1.Count];
			int tableL1Idx = 0;
			foreach(object tableL2 in tableL1)
			{
				target[tableL1Idx] = new SSvMessageTitleBaseData();
				Dictionary<string,object> dictTableL2 = (Dictionary<string,object>)tableL2;
				ParseStruct_SSvMessageTitleBaseData_Core(dictTableL2, ref target[tableL1Idx], ref stringBuilder); tableL1Idx++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged title records. A missing key adds one error line and returns without touching target.
	/// </summary>
	public static void ParseStructArrayArray_SSvMessageTitleBaseData(Dictionary<string,object> dictionary, string stName, ref SSvMessageTitleBaseData[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> tableL1 = (List<object>)dictionary[stName];
			target = new SSvMessageTitleBaseData[tableL1.Count][];
			int tableL1Idx = 0;
			foreach(List<object> tableL2 in tableL1)
			{
				target[tableL1Idx] = new SSvMessageTitleBaseData[tableL2.Count];
				int tableL2Idx = 0;				
				foreach(object tableL3 in tableL2)
				{
					target[tableL1Idx][tableL2Idx] = new SSvMessageTitleBaseData();
					Dictionary<string,object> dictTableL3 = (Dictionary<string,object>)tableL3;
					ParseStruct_SSvMessageTitleBaseData_Core(dictTableL3, ref target[tableL1Idx][tableL2Idx], ref stringBuilder); tableL2Idx++;
				}
				tableL1Idx++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Fills one serif record from its id and say keys, in the same way as the other Core methods.
	/// </summary>
	private static void ParseStruct_SSvMessageSerifBaseData_Core(Dictionary<string,object> dictionary, ref SSvMessageSerifBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseString(dictionary, "say", ref target.say, ref stringBuilder);
	}

}
