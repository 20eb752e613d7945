/*
 * Converts already-decoded server response data, held as nested Dictionary<string, object> and
 * List<object> values, into typed quest, drop, bonus, story, rank, character-quest and pilot-chip
 * records. Private _Core routines copy a record's fields by wire key through the shared scalar
 * parsers. Public wrappers look up a named entry and build a single record, a one-dimensional
 * array or a jagged array, creating fresh instances before passing each one by ref to a _Core
 * routine. A missing key does not throw: it appends "convert error <name>" to the caller's
 * StringBuilder and leaves the target as it was, so many keys can be parsed and the accumulated
 * log checked afterwards. Bonus records contain lineup arrays, which are parsed through the same
 * array wrapper.
 */
using System.Collections.Generic;
using System.Text;

public partial class ServerResponseParseHelper {
	
	#region base
	/// <summary>
	/// Looks up stName in the parent dictionary. When the key is present, its value must be a
	/// Dictionary&lt;string, object&gt;, or the cast throws InvalidCastException, and
	/// ParseStruct_SSvPilotChipDetailBaseData_Core fills in the fields. When the key is absent,
	/// target keeps whatever the caller passed in and one error line is appended in place of an
	/// exception.
	/// </summary>
	public static void ParseStruct_SSvPilotChipDetailBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvPilotChipDetailBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// A fresh instance replaces the caller's value before parsing, so no field from an
			// earlier record carries into this one, whether the type is a class or a struct.
			target = new SSvPilotChipDetailBaseData();
			Dictionary<string, object> data = (Dictionary<string, object>)dictionary[stName];
			// target is passed on by ref so the core routine writes into the caller's own variable
			// rather than into a copy.
			ParseStruct_SSvPilotChipDetailBaseData_Core(data, ref target, ref stringBuilder);
		}
		else
		{
			// Error lines accumulate in the shared builder. For example, a response without a
			// "detail" key adds the line "convert error detail", and the caller goes on to parse
			// sibling keys.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Builds an array with one element per list entry, in list order. An empty list yields a
	/// zero-length array, not null, and appends no error line.
	/// </summary>
	public static void ParseStructArray_SSvPilotChipDetailBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvPilotChipDetailBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// The value under stName must be a List<object>. A null value passes the cast but then
			// fails at list.Count with NullReferenceException.
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvPilotChipDetailBaseData[list.Count];
			// index advances in step with the foreach loop, and the array was sized to list.Count,
			// so index runs from 0 to Count-1 and cannot overrun. For example, three entries fill
			// slots 0, 1 and 2.
			int index = 0;
			foreach (var listElement in list)
			{
				target[index] = new SSvPilotChipDetailBaseData();
				Dictionary<string, object> data = (Dictionary<string, object>)listElement;
				// Passing the array slot itself by ref lets the core routine fill the element in
				// place. If the element type is a struct, parsing into a local copy would leave
				// the slot at its defaults.
				ParseStruct_SSvPilotChipDetailBaseData_Core(data, ref target[index], ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Expects a list of lists of dictionaries and produces a jagged array in which each row keeps
	/// its own length. For example, [[a, b], [c]] gives target[0].Length == 2 and target[1].Length
	/// == 1, and an empty inner list gives an empty row, not null.
	/// </summary>
	public static void ParseStructArrayArray_SSvPilotChipDetailBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvPilotChipDetailBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> rowList = (List<object>)dictionary[stName];
			target = new SSvPilotChipDetailBaseData[rowList.Count][];
			int rowIndex = 0;
			// The typed foreach casts every row to List<object>. A row of any other type throws
			// InvalidCastException partway through the loop, leaving target allocated with only
			// the earlier rows filled.
			foreach (List<object> list in rowList)
			{
				target[rowIndex] = new SSvPilotChipDetailBaseData[list.Count];
				int index = 0;
				foreach (var listElement in list)
				{
					target[rowIndex][index] = new SSvPilotChipDetailBaseData();
					Dictionary<string, object> data = (Dictionary<string, object>)listElement;
					ParseStruct_SSvPilotChipDetailBaseData_Core(data, ref target[rowIndex][index], ref stringBuilder);
					++index;
				}
				// rowIndex moves on only after the whole row is filled, so target[rowIndex] always
				// names the row being built.
				++rowIndex;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	#endregion
	
	#region quest
	/// <summary>
	/// Copies each quest field from one entry dictionary by its wire key. stamina, lv, cost_limit
	/// and p_flg go through ParseShort because the ref arguments require those fields to be short.
	/// name is the only string field, and every other field is an int. A new quest field needs both
	/// a member on SSvQuestBaseData and a line here, with the parser that matches its type.
	/// </summary>
	private static void ParseStruct_SSvQuestBaseData_Core(Dictionary<string, object> dictionary
		, ref SSvQuestBaseData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "story_id", ref target.story_id, ref stringBuilder);
		ParseInt(dictionary, "cat1", ref target.cat1, ref stringBuilder);
		ParseInt(dictionary, "cat2", ref target.cat2, ref stringBuilder);
		ParseInt(dictionary, "cat3", ref target.cat3, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ParseInt(dictionary, "battle_type", ref target.battle_type, ref stringBuilder);
		ParseShort(dictionary, "stamina", ref target.stamina, ref stringBuilder);
		ParseShort(dictionary, "lv", ref target.lv, ref stringBuilder);
		ParseShort(dictionary, "cost_limit", ref target.cost_limit, ref stringBuilder);
		ParseInt(dictionary, "bn", ref target.bn, ref stringBuilder);
		ParseInt(dictionary, "bn_flg", ref target.bn_flg, ref stringBuilder);
		ParseInt(dictionary, "enemy_id", ref target.enemy_id, ref stringBuilder);
		ParseInt(dictionary, "stage_id", ref target.stage_id, ref stringBuilder);
		ParseInt(dictionary, "rule", ref target.rule, ref stringBuilder);
		ParseInt(dictionary, "grid", ref target.grid, ref stringBuilder);
		ParseInt(dictionary, "con", ref target.con, ref stringBuilder);
		ParseInt(dictionary, "prize_type", ref target.prize_type, ref stringBuilder);
		ParseInt(dictionary, "prize_id", ref target.prize_id, ref stringBuilder);
		ParseInt(dictionary, "prize_num", ref target.prize_num, ref stringBuilder);
		ParseInt(dictionary, "sp_id", ref target.sp_id, ref stringBuilder);
		ParseInt(dictionary, "open_s", ref target.open_s, ref stringBuilder);
		ParseInt(dictionary, "open_p", ref target.open_p, ref stringBuilder);
		ParseInt(dictionary, "open_g", ref target.open_g, ref stringBuilder);
		ParseInt(dictionary, "p_cnt", ref target.p_cnt, ref stringBuilder);
		ParseInt(dictionary, "btl_cnt", ref target.btl_cnt, ref stringBuilder);
		ParseShort(dictionary, "p_flg", ref target.p_flg, ref stringBuilder);
		ParseInt(dictionary, "time_limit", ref target.time_limit, ref stringBuilder);
	}
	
	/// <summary>
	/// On a missing key, the caller's target is left as it was and only the error line records the
	/// miss. The caller cannot tell this from the return value.
	/// </summary>
	public static void ParseStruct_SSvQuestBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvQuestBaseData();
			Dictionary<string, object> data = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvQuestBaseData_Core(data, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Each list entry becomes one quest record, in order. The whole array is reallocated, so any
	/// array the caller held before is replaced, not merged with or appended to.
	/// </summary>
	public static void ParseStructArray_SSvQuestBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvQuestBaseData[list.Count];
			int index = 0;
			foreach (var listElement in list)
			{
				target[index] = new SSvQuestBaseData();
				Dictionary<string, object> data = (Dictionary<string, object>)listElement;
				// The element is fully reset by the preceding new, so one entry's fields never
				// leak into the next slot.
				ParseStruct_SSvQuestBaseData_Core(data, ref target[index], ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Rows and columns map directly from the nested lists: target[r][c] comes from the c-th
	/// dictionary of the r-th inner list.
	/// </summary>
	public static void ParseStructArrayArray_SSvQuestBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> rowList = (List<object>)dictionary[stName];
			target = new SSvQuestBaseData[rowList.Count][];
			int rowIndex = 0;
			foreach (List<object> list in rowList)
			{
				// Each row is allocated from its own inner list's count, so rows of different
				// lengths are kept as they arrive.
				target[rowIndex] = new SSvQuestBaseData[list.Count];
				int index = 0;
				foreach (var listElement in list)
				{
					target[rowIndex][index] = new SSvQuestBaseData();
					Dictionary<string, object> data = (Dictionary<string, object>)listElement;
					ParseStruct_SSvQuestBaseData_Core(data, ref target[rowIndex][index], ref stringBuilder);
					++index;
				}
				++rowIndex;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// This record holds a single field, the int array under key "i", so its wrappers differ from
	/// the others only in the type they build.
	/// </summary>
	private static void ParseStruct_SSvQuestDropBaseData2_Core(Dictionary<string, object> dictionary
		, ref SSvQuestDropBaseData2 target, ref StringBuilder stringBuilder)
	{
		ParseIntArray(dictionary, "i", ref target.i, ref stringBuilder);
	}
	
	/// <summary>
	/// A missing key leaves target unchanged and logs the miss. A present key always produces a new
	/// record, even if the "i" array inside it is absent.
	/// </summary>
	public static void ParseStruct_SSvQuestDropBaseData2(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestDropBaseData2 target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvQuestDropBaseData2();
			Dictionary<string, object> data = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvQuestDropBaseData2_Core(data, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// A list of N entries gives an array of N records, each holding its own parsed "i" array.
	/// </summary>
	public static void ParseStructArray_SSvQuestDropBaseData2(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestDropBaseData2[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvQuestDropBaseData2[list.Count];
			int index = 0;
			foreach (var listElement in list)
			{
				target[index] = new SSvQuestDropBaseData2();
				Dictionary<string, object> data = (Dictionary<string, object>)listElement;
				ParseStruct_SSvQuestDropBaseData2_Core(data, ref target[index], ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// The result is a jagged array of records, each carrying an int array, so the data nests three
	/// levels deep in the response.
	/// </summary>
	public static void ParseStructArrayArray_SSvQuestDropBaseData2(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestDropBaseData2[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> rowList = (List<object>)dictionary[stName];
			target = new SSvQuestDropBaseData2[rowList.Count][];
			int rowIndex = 0;
			foreach (List<object> list in rowList)
			{
				target[rowIndex] = new SSvQuestDropBaseData2[list.Count];
				int index = 0;
				foreach (var listElement in list)
				{
					target[rowIndex][index] = new SSvQuestDropBaseData2();
					Dictionary<string, object> data = (Dictionary<string, object>)listElement;
					ParseStruct_SSvQuestDropBaseData2_Core(data, ref target[rowIndex][index], ref stringBuilder);
					++index;
				}
				++rowIndex;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Reads four numbered groups of box/type/id/num values, with suffixes 1 to 4, and then a fifth
	/// group with suffix _c that has type, id and num but no box. The groups are separate keys
	/// rather than an array, so the number of groups is fixed by these lines and the matching
	/// fields.
	/// </summary>
	private static void ParseStruct_SSvQuestDropBaseData_Core(Dictionary<string, object> dictionary
		, ref SSvQuestDropBaseData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "qid", ref target.qid, ref stringBuilder);
		ParseInt(dictionary, "box1", ref target.box1, ref stringBuilder);
		ParseInt(dictionary, "type1", ref target.type1, ref stringBuilder);
		ParseInt(dictionary, "id1", ref target.id1, ref stringBuilder);
		ParseInt(dictionary, "num1", ref target.num1, ref stringBuilder);
		ParseInt(dictionary, "box2", ref target.box2, ref stringBuilder);
		ParseInt(dictionary, "type2", ref target.type2, ref stringBuilder);
		ParseInt(dictionary, "id2", ref target.id2, ref stringBuilder);
		ParseInt(dictionary, "num2", ref target.num2, ref stringBuilder);
		ParseInt(dictionary, "box3", ref target.box3, ref stringBuilder);
		ParseInt(dictionary, "type3", ref target.type3, ref stringBuilder);
		ParseInt(dictionary, "id3", ref target.id3, ref stringBuilder);
		ParseInt(dictionary, "num3", ref target.num3, ref stringBuilder);
		ParseInt(dictionary, "box4", ref target.box4, ref stringBuilder);
		ParseInt(dictionary, "type4", ref target.type4, ref stringBuilder);
		ParseInt(dictionary, "id4", ref target.id4, ref stringBuilder);
		ParseInt(dictionary, "num4", ref target.num4, ref stringBuilder);
		ParseInt(dictionary, "type_c", ref target.type_c, ref stringBuilder);
		ParseInt(dictionary, "id_c", ref target.id_c, ref stringBuilder);
		ParseInt(dictionary, "num_c", ref target.num_c, ref stringBuilder);
	}
	
	/// <summary>
	/// Wraps the drop core in the same lookup-and-allocate step as the other single-record
	/// wrappers.
	/// </summary>
	public static void ParseStruct_SSvQuestDropBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestDropBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvQuestDropBaseData();
			Dictionary<string, object> data = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvQuestDropBaseData_Core(data, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Each entry becomes its own SSvQuestDropBaseData. Entries are not matched or deduplicated by
	/// qid, so two entries with the same qid give two elements, in list order.
	/// </summary>
	public static void ParseStructArray_SSvQuestDropBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestDropBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvQuestDropBaseData[list.Count];
			int index = 0;
			foreach (var listElement in list)
			{
				target[index] = new SSvQuestDropBaseData();
				Dictionary<string, object> data = (Dictionary<string, object>)listElement;
				ParseStruct_SSvQuestDropBaseData_Core(data, ref target[index], ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// A jagged drop table is built row by row. Each inner list must hold dictionaries, and an
	/// inner list of any other type stops the parse with InvalidCastException.
	/// </summary>
	public static void ParseStructArrayArray_SSvQuestDropBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestDropBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> rowList = (List<object>)dictionary[stName];
			target = new SSvQuestDropBaseData[rowList.Count][];
			int rowIndex = 0;
			foreach (List<object> list in rowList)
			{
				target[rowIndex] = new SSvQuestDropBaseData[list.Count];
				int index = 0;
				foreach (var listElement in list)
				{
					target[rowIndex][index] = new SSvQuestDropBaseData();
					Dictionary<string, object> data = (Dictionary<string, object>)listElement;
					ParseStruct_SSvQuestDropBaseData_Core(data, ref target[rowIndex][index], ref stringBuilder);
					++index;
				}
				++rowIndex;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Reads the flat int fields first and then the nested lineup. The lineup key is looked up in
	/// this bonus entry's own dictionary, not in the parent response.
	/// </summary>
	private static void ParseStruct_SSvQuestBonusBaseData_Core(Dictionary<string, object> dictionary
		, ref SSvQuestBonusBaseData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "qid", ref target.qid, ref stringBuilder);
		ParseInt(dictionary, "rank_s", ref target.rank_s, ref stringBuilder);
		ParseInt(dictionary, "rank_a", ref target.rank_a, ref stringBuilder);
		ParseInt(dictionary, "rank_b", ref target.rank_b, ref stringBuilder);
		ParseInt(dictionary, "rank_c", ref target.rank_c, ref stringBuilder);
		ParseInt(dictionary, "rank_none", ref target.rank_none, ref stringBuilder);
		ParseInt(dictionary, "is_bns_con_disp", ref target.is_bns_con_disp, ref stringBuilder);
		ParseInt(dictionary, "is_bns_rate_disp", ref target.is_bns_rate_disp, ref stringBuilder);
		ParseInt(dictionary, "is_itm_lup_disp", ref target.is_itm_lup_disp, ref stringBuilder);
		ParseInt(dictionary, "is_itm_rate_disp", ref target.is_itm_rate_disp, ref stringBuilder);
		// Reuses the public array wrapper. A bonus entry with no "lineup" key appends "convert
		// error lineup" to the same builder and leaves target.lineup as the fresh record had it.
		// An empty lineup list gives a zero-length array.
		ParseStructArray_SSvQuestBonusLineupBaseData(dictionary, "lineup", ref target.lineup, ref stringBuilder);
	}
	
	/// <summary>
	/// Because the core routine recurses into lineup, a single bonus record can add more than one
	/// error line: one for its own key and one for a missing lineup.
	/// </summary>
	public static void ParseStruct_SSvQuestBonusBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestBonusBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvQuestBonusBaseData();
			Dictionary<string, object> data = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvQuestBonusBaseData_Core(data, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// For a list of N bonus entries, the lineup wrapper runs once per entry, so the builder may
	/// collect up to N "convert error lineup" lines.
	/// </summary>
	public static void ParseStructArray_SSvQuestBonusBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestBonusBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvQuestBonusBaseData[list.Count];
			int index = 0;
			foreach (var listElement in list)
			{
				target[index] = new SSvQuestBonusBaseData();
				Dictionary<string, object> data = (Dictionary<string, object>)listElement;
				ParseStruct_SSvQuestBonusBaseData_Core(data, ref target[index], ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Each cell of the jagged result owns its own lineup array, built separately for that cell's
	/// dictionary.
	/// </summary>
	public static void ParseStructArrayArray_SSvQuestBonusBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestBonusBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> rowList = (List<object>)dictionary[stName];
			target = new SSvQuestBonusBaseData[rowList.Count][];
			int rowIndex = 0;
			foreach (List<object> list in rowList)
			{
				target[rowIndex] = new SSvQuestBonusBaseData[list.Count];
				int index = 0;
				foreach (var listElement in list)
				{
					target[rowIndex][index] = new SSvQuestBonusBaseData();
					Dictionary<string, object> data = (Dictionary<string, object>)listElement;
					ParseStruct_SSvQuestBonusBaseData_Core(data, ref target[rowIndex][index], ref stringBuilder);
					++index;
				}
				++rowIndex;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// rate is read with ParseFloat, so that field must be a float. p_type, p_id, p_num and
	/// box_type are ints.
	/// </summary>
	private static void ParseStruct_SSvQuestBonusLineupBaseData_Core(Dictionary<string, object> dictionary
		, ref SSvQuestBonusLineupBaseData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "p_type", ref target.p_type, ref stringBuilder);
		ParseInt(dictionary, "p_id", ref target.p_id, ref stringBuilder);
		ParseInt(dictionary, "p_num", ref target.p_num, ref stringBuilder);
		ParseFloat(dictionary, "rate", ref target.rate, ref stringBuilder);
		ParseInt(dictionary, "box_type", ref target.box_type, ref stringBuilder);
	}
	
	/// <summary>
	/// Standalone form of the lineup parser. The bonus core routine uses the array wrapper below,
	/// not this one.
	/// </summary>
	public static void ParseStruct_SSvQuestBonusLineupBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestBonusLineupBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvQuestBonusLineupBaseData();
			Dictionary<string, object> data = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvQuestBonusLineupBaseData_Core(data, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Called from the bonus core routine with the bonus entry's dictionary and the key "lineup".
	/// Each call builds a new lineup array for that one bonus record.
	/// </summary>
	public static void ParseStructArray_SSvQuestBonusLineupBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestBonusLineupBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvQuestBonusLineupBaseData[list.Count];
			int index = 0;
			foreach (var listElement in list)
			{
				target[index] = new SSvQuestBonusLineupBaseData();
				Dictionary<string, object> data = (Dictionary<string, object>)listElement;
				ParseStruct_SSvQuestBonusLineupBaseData_Core(data, ref target[index], ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Jagged variant of the lineup parser. It follows the same row-by-row allocation as the other
	/// jagged wrappers.
	/// </summary>
	public static void ParseStructArrayArray_SSvQuestBonusLineupBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestBonusLineupBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> rowList = (List<object>)dictionary[stName];
			target = new SSvQuestBonusLineupBaseData[rowList.Count][];
			int rowIndex = 0;
			foreach (List<object> list in rowList)
			{
				target[rowIndex] = new SSvQuestBonusLineupBaseData[list.Count];
				int index = 0;
				foreach (var listElement in list)
				{
					target[rowIndex][index] = new SSvQuestBonusLineupBaseData();
					Dictionary<string, object> data = (Dictionary<string, object>)listElement;
					ParseStruct_SSvQuestBonusLineupBaseData_Core(data, ref target[rowIndex][index], ref stringBuilder);
					++index;
				}
				++rowIndex;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// title, name and story are read as strings, and id and bg as ints. Each field is taken by its
	/// own key from the story entry.
	/// </summary>
	private static void ParseStruct_SSvQuestStoryBaseData_Core(Dictionary<string, object> dictionary
		, ref SSvQuestStoryBaseData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseString(dictionary, "title", ref target.title, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "bg", ref target.bg, ref stringBuilder);
		ParseString(dictionary, "story", ref target.story, ref stringBuilder);
	}
	
	/// <summary>
	/// A present key always yields a new story record. Missing inner fields are handled only by the
	/// scalar parsers.
	/// </summary>
	public static void ParseStruct_SSvQuestStoryBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestStoryBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvQuestStoryBaseData();
			Dictionary<string, object> data = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvQuestStoryBaseData_Core(data, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Story entries keep the server's list order, since index follows the foreach order.
	/// </summary>
	public static void ParseStructArray_SSvQuestStoryBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestStoryBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvQuestStoryBaseData[list.Count];
			int index = 0;
			foreach (var listElement in list)
			{
				target[index] = new SSvQuestStoryBaseData();
				Dictionary<string, object> data = (Dictionary<string, object>)listElement;
				ParseStruct_SSvQuestStoryBaseData_Core(data, ref target[index], ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Builds a jagged array of story records, with each row sized from its own inner list.
	/// </summary>
	public static void ParseStructArrayArray_SSvQuestStoryBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestStoryBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> rowList = (List<object>)dictionary[stName];
			target = new SSvQuestStoryBaseData[rowList.Count][];
			int rowIndex = 0;
			foreach (List<object> list in rowList)
			{
				target[rowIndex] = new SSvQuestStoryBaseData[list.Count];
				int index = 0;
				foreach (var listElement in list)
				{
					target[rowIndex][index] = new SSvQuestStoryBaseData();
					Dictionary<string, object> data = (Dictionary<string, object>)listElement;
					ParseStruct_SSvQuestStoryBaseData_Core(data, ref target[rowIndex][index], ref stringBuilder);
					++index;
				}
				++rowIndex;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Reads three numbered slots, 1 to 3, each with a topic string, a c_val int and a qrtype int,
	/// and then one p_type/p_id/p_num triple. The slots are separate keys rather than an array, so
	/// changing the slot count means new fields and new lines here.
	/// </summary>
	private static void ParseStruct_SSvQuestRankBaseData_Core(Dictionary<string, object> dictionary
		, ref SSvQuestRankBaseData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "quest_id", ref target.quest_id, ref stringBuilder);
		ParseString(dictionary, "topic1", ref target.topic1, ref stringBuilder);
		ParseString(dictionary, "topic2", ref target.topic2, ref stringBuilder);
		ParseString(dictionary, "topic3", ref target.topic3, ref stringBuilder);
		ParseInt(dictionary, "c_val1", ref target.c_val1, ref stringBuilder);
		ParseInt(dictionary, "c_val2", ref target.c_val2, ref stringBuilder);
		ParseInt(dictionary, "c_val3", ref target.c_val3, ref stringBuilder);
		ParseInt(dictionary, "qrtype1", ref target.qrtype1, ref stringBuilder);
		ParseInt(dictionary, "qrtype2", ref target.qrtype2, ref stringBuilder);
		ParseInt(dictionary, "qrtype3", ref target.qrtype3, ref stringBuilder);
		ParseInt(dictionary, "p_type", ref target.p_type, ref stringBuilder);
		ParseInt(dictionary, "p_id", ref target.p_id, ref stringBuilder);
		ParseInt(dictionary, "p_num", ref target.p_num, ref stringBuilder);
	}
	
	/// <summary>
	/// Same lookup rule as the other single-record wrappers: present means parse into a fresh
	/// record, and absent means log the key and keep target.
	/// </summary>
	public static void ParseStruct_SSvQuestRankBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestRankBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvQuestRankBaseData();
			Dictionary<string, object> data = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvQuestRankBaseData_Core(data, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// One rank record is built per list entry. Entries with the same quest_id are all kept.
	/// </summary>
	public static void ParseStructArray_SSvQuestRankBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestRankBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvQuestRankBaseData[list.Count];
			int index = 0;
			foreach (var listElement in list)
			{
				target[index] = new SSvQuestRankBaseData();
				Dictionary<string, object> data = (Dictionary<string, object>)listElement;
				ParseStruct_SSvQuestRankBaseData_Core(data, ref target[index], ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// A row of any type other than List&lt;object&gt; throws InvalidCastException from the typed
	/// foreach. Earlier rows are already stored in target by then.
	/// </summary>
	public static void ParseStructArrayArray_SSvQuestRankBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvQuestRankBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> rowList = (List<object>)dictionary[stName];
			target = new SSvQuestRankBaseData[rowList.Count][];
			int rowIndex = 0;
			foreach (List<object> list in rowList)
			{
				target[rowIndex] = new SSvQuestRankBaseData[list.Count];
				int index = 0;
				foreach (var listElement in list)
				{
					target[rowIndex][index] = new SSvQuestRankBaseData();
					Dictionary<string, object> data = (Dictionary<string, object>)listElement;
					ParseStruct_SSvQuestRankBaseData_Core(data, ref target[rowIndex][index], ref stringBuilder);
					++index;
				}
				++rowIndex;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// All five fields are ints read by key. u_id, seq and q_id are stored as given, with no check
	/// against other records.
	/// </summary>
	private static void ParseStruct_SSvCharaQuestBaseData_Core(Dictionary<string, object> dictionary
		, ref SSvCharaQuestBaseData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "u_id", ref target.u_id, ref stringBuilder);
		ParseInt(dictionary, "seq", ref target.seq, ref stringBuilder);
		ParseInt(dictionary, "q_id", ref target.q_id, ref stringBuilder);
		ParseInt(dictionary, "lv", ref target.lv, ref stringBuilder);
		ParseInt(dictionary, "skill", ref target.skill, ref stringBuilder);
	}
	
	/// <summary>
	/// Parses one character-quest entry. The caller's value is kept only when the key is absent.
	/// </summary>
	public static void ParseStruct_SSvCharaQuestBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvCharaQuestBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvCharaQuestBaseData();
			Dictionary<string, object> data = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvCharaQuestBaseData_Core(data, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Follows the same rule of one element per entry. A missing key leaves the caller's array
	/// reference unchanged, which is null for an array field that was never assigned.
	/// </summary>
	public static void ParseStructArray_SSvCharaQuestBaseData(Dictionary<string, object> dictionary, string stName
		, ref SSvCharaQuestBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvCharaQuestBaseData[list.Count];
			int index = 0;
			foreach (var listElement in list)
			{
				target[index] = new SSvCharaQuestBaseData();
				Dictionary<string, object> data = (Dictionary<string, object>)listElement;
				ParseStruct_SSvCharaQuestBaseData_Core(data, ref target[index], ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	#endregion
}
