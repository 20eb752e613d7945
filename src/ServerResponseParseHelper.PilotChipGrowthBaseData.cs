/*
 * Converts loosely typed server response data, made of Dictionary<string, object> maps and
 * List<object> lists, into typed SSv records for several kinds of data. For each kind, a private
 * _Core method copies named keys onto the target's fields through the shared ParseInt,
 * ParseString, ParseFloat, ParseShort and ParseByte helpers. Public wrappers look up one key,
 * stName, in a parent map and hand its value to _Core as a single record, a flat array or a jagged
 * array of arrays. Every method passes the same StringBuilder along by ref. When a wrapper finds
 * no stName key, it appends a "convert error" line rather than throwing and leaves the caller's
 * target as it was, so one builder can collect the misses from many calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public partial class ServerResponseParseHelper {
	/// <summary>
	/// Reads stName as a list of maps and builds one SSvGuildRecommendTitleBaseData per map, in
	/// list order. An empty list gives a zero-length array rather than null.
	/// </summary>
	public static void ParseStructArray_SSvGuildRecommendTitleBaseData(Dictionary<string, object> dictionary, string stName, ref SSvGuildRecommendTitleBaseData[] target, ref StringBuilder stringBuilder) {
		// ContainsKey alone chooses between parsing and logging, so a key that is present but
		// holds null still takes the parsing branch.
		if (dictionary.ContainsKey(stName)) {
			// The stored value must really be a List<object>. Any other type makes this cast throw
			// InvalidCastException, and a stored null passes the cast but then throws
			// NullReferenceException on Count below.
			List<object> list1 = (List<object>)dictionary[stName];
			// The array is sized from Count up front, so its length always equals the number of
			// list items. For example, a list of 3 maps gives target.Length 3 with slots 0 to 2.
			target = new SSvGuildRecommendTitleBaseData[list1.Count];
			int i1 = 0;
			foreach (object o1 in list1) {
				// Each slot gets a new record before _Core runs. For a class type the slot would
				// otherwise be null and the field references taken in _Core would throw. For a
				// struct it simply starts the slot from defaults.
				target[i1] = new SSvGuildRecommendTitleBaseData();
				// Every list item must be a Dictionary<string, object>; a bare number or string at
				// this position makes the cast throw partway through the array.
				Dictionary<string, object> dictionary1 = (Dictionary<string, object>)o1;
				// The slot is passed by ref so _Core writes into the array element itself. For a
				// struct type, passing it by value would fill a copy and leave the array
				// unchanged.
				ParseStruct_SSvGuildRecommendTitleBaseData_Core(dictionary1, ref target[i1], ref stringBuilder);
				// foreach gives no index, so i1 counts positions alongside it and ends equal to
				// list1.Count.
				i1++;
			}
		} else {
			// A missing key is reported, not thrown. The line is "convert error " plus the key,
			// for example "convert error titles" for stName "titles", and target keeps whatever it
			// held before, which may be null.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Works like the flat version one level deeper. stName must hold a list of lists of maps, and
	/// the result is a jagged array whose rows keep their own lengths.
	/// </summary>
	public static void ParseStructArrayArray_SSvGuildRecommendTitleBaseData(Dictionary<string, object> dictionary, string stName, ref SSvGuildRecommendTitleBaseData[][] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list1 = (List<object>)dictionary[stName];
			// Only the outer size is known here; each row is allocated inside the loop once its
			// own inner list is reached.
			target = new SSvGuildRecommendTitleBaseData[list1.Count][];
			int i1 = 0;
			foreach (object o1 in list1) {
				// Row i1 is sized from its own inner list, so [[a,b],[c],[]] gives rows of length
				// 2, 1 and 0. Each outer item must itself be a List<object>, or this cast throws.
				target[i1] = new SSvGuildRecommendTitleBaseData[((List<object>)o1).Count];
				int i2 = 0;
				foreach (object o2 in ((List<object>)o1)) {
					// Each element is created before parsing for the same reason as in the flat
					// parser: _Core needs an existing slot to write into.
					target[i1][i2] = new SSvGuildRecommendTitleBaseData();
					Dictionary<string, object> dictionary1 = (Dictionary<string, object>)o2;
					ParseStruct_SSvGuildRecommendTitleBaseData_Core(dictionary1, ref target[i1][i2], ref stringBuilder);
					// i2 restarts at 0 for every row because it is declared inside the outer loop,
					// so each row is indexed from its own start.
					i2++;
				}
				i1++;
			}
		} else {
			// Same miss handling as the flat form: one log line, and the jagged target is left
			// untouched.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Copies seven keys onto a grade record: rank and four counts as ints, and name and info as
	/// strings. Keys are matched by these exact literals, so a renamed server key no longer lines
	/// up with its field here.
	/// </summary>
	private static void ParseStruct_SSvGuildGradeBaseData_Core(Dictionary<string, object> dictionary, ref SSvGuildGradeBaseData target, ref StringBuilder stringBuilder) {
		ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseString(dictionary, "info", ref target.info, ref stringBuilder);
		ParseInt(dictionary, "rankup_point", ref target.rankup_point, ref stringBuilder);
		ParseInt(dictionary, "max_member_num", ref target.max_member_num, ref stringBuilder);
		ParseInt(dictionary, "bonus_num", ref target.bonus_num, ref stringBuilder);
		ParseInt(dictionary, "dock_num", ref target.dock_num, ref stringBuilder);
	}

	/// <summary>
	/// Single-record form. stName must map to a nested Dictionary&lt;string, object&gt;, which is
	/// parsed into a newly created target.
	/// </summary>
	public static void ParseStruct_SSvGuildGradeBaseData(Dictionary<string, object> dictionary, string stName, ref SSvGuildGradeBaseData target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			// target is replaced before parsing, so a record passed in is not merged with the new
			// data. Its fields come only from this map, on top of a fresh record's defaults.
			target = new SSvGuildGradeBaseData();
			// A value that is not a map makes this cast throw. By then target has already been
			// replaced by the line above.
			Dictionary<string, object> dictionary1 = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvGuildGradeBaseData_Core(dictionary1, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Flat array of grade records, one slot per list item and in the same order; an empty list
	/// gives an empty array.
	/// </summary>
	public static void ParseStructArray_SSvGuildGradeBaseData(Dictionary<string, object> dictionary, string stName, ref SSvGuildGradeBaseData[] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list1 = (List<object>)dictionary[stName];
			target = new SSvGuildGradeBaseData[list1.Count];
			int i1 = 0;
			foreach (object o1 in list1) {
				target[i1] = new SSvGuildGradeBaseData();
				Dictionary<string, object> dictionary1 = (Dictionary<string, object>)o1;
				ParseStruct_SSvGuildGradeBaseData_Core(dictionary1, ref target[i1], ref stringBuilder);
				i1++;
			}
		} else {
			// A missing key only appends "convert error " plus stName; the caller's array
			// reference is not changed.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged form for grade records; each row takes its length from its own inner list.
	/// </summary>
	public static void ParseStructArrayArray_SSvGuildGradeBaseData(Dictionary<string, object> dictionary, string stName, ref SSvGuildGradeBaseData[][] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list1 = (List<object>)dictionary[stName];
			target = new SSvGuildGradeBaseData[list1.Count][];
			int i1 = 0;
			foreach (object o1 in list1) {
				// Inner list length sets this row's size, so rows can differ in length.
				target[i1] = new SSvGuildGradeBaseData[((List<object>)o1).Count];
				int i2 = 0;
				foreach (object o2 in ((List<object>)o1)) {
					target[i1][i2] = new SSvGuildGradeBaseData();
					Dictionary<string, object> dictionary1 = (Dictionary<string, object>)o2;
					ParseStruct_SSvGuildGradeBaseData_Core(dictionary1, ref target[i1][i2], ref stringBuilder);
					i2++;
				}
				i1++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads a boss appearance record. id and range are ints, name is a string, and type goes
	/// through ParseShort, so that field is a short rather than an int.
	/// </summary>
	private static void ParseStruct_SSvMultiBossAppearBaseData_Core(Dictionary<string, object> dictionary, ref SSvMultiBossAppearBaseData target, ref StringBuilder stringBuilder) {
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseShort(dictionary, "type", ref target.type, ref stringBuilder);
		ParseInt(dictionary, "range", ref target.range, ref stringBuilder);
	}

	/// <summary>
	/// Parses the nested map under stName into a fresh record, or logs the missing key and leaves
	/// target unchanged.
	/// </summary>
	public static void ParseStruct_SSvMultiBossAppearBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMultiBossAppearBaseData target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			target = new SSvMultiBossAppearBaseData();
			Dictionary<string, object> dictionary1 = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvMultiBossAppearBaseData_Core(dictionary1, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Builds one record per map in the stName list, keeping list order.
	/// </summary>
	public static void ParseStructArray_SSvMultiBossAppearBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMultiBossAppearBaseData[] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list1 = (List<object>)dictionary[stName];
			target = new SSvMultiBossAppearBaseData[list1.Count];
			int i1 = 0;
			foreach (object o1 in list1) {
				target[i1] = new SSvMultiBossAppearBaseData();
				Dictionary<string, object> dictionary1 = (Dictionary<string, object>)o1;
				ParseStruct_SSvMultiBossAppearBaseData_Core(dictionary1, ref target[i1], ref stringBuilder);
				i1++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged form: a list of lists of maps becomes rows of records, each row sized on its own.
	/// </summary>
	public static void ParseStructArrayArray_SSvMultiBossAppearBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMultiBossAppearBaseData[][] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list1 = (List<object>)dictionary[stName];
			target = new SSvMultiBossAppearBaseData[list1.Count][];
			int i1 = 0;
			foreach (object o1 in list1) {
				target[i1] = new SSvMultiBossAppearBaseData[((List<object>)o1).Count];
				int i2 = 0;
				foreach (object o2 in ((List<object>)o1)) {
					target[i1][i2] = new SSvMultiBossAppearBaseData();
					Dictionary<string, object> dictionary1 = (Dictionary<string, object>)o2;
					ParseStruct_SSvMultiBossAppearBaseData_Core(dictionary1, ref target[i1][i2], ref stringBuilder);
					i2++;
				}
				i1++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads 29 keys. They are id, rank and name; one condition pair, cond1_type and cond1_val; ten
	/// effect pairs, prm1 to prm10; then image, cost, growth_id and detail.
	/// </summary>
	private static void ParseStruct_SSvSkillUnitArenaPilotBaseData_Core(Dictionary<string, object> dictionary, ref SSvSkillUnitArenaPilotBaseData target, ref StringBuilder stringBuilder) {
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "cond1_type", ref target.cond1_type, ref stringBuilder);
		// The condition value is a float while its type code is an int. Every prm pair below
		// splits the same way, with _type through ParseInt and _val through ParseFloat.
		ParseFloat(dictionary, "cond1_val", ref target.cond1_val, ref stringBuilder);
		ParseInt(dictionary, "prm1_type", ref target.prm1_type, ref stringBuilder);
		ParseFloat(dictionary, "prm1_val", ref target.prm1_val, ref stringBuilder);
		ParseInt(dictionary, "prm2_type", ref target.prm2_type, ref stringBuilder);
		ParseFloat(dictionary, "prm2_val", ref target.prm2_val, ref stringBuilder);
		ParseInt(dictionary, "prm3_type", ref target.prm3_type, ref stringBuilder);
		ParseFloat(dictionary, "prm3_val", ref target.prm3_val, ref stringBuilder);
		ParseInt(dictionary, "prm4_type", ref target.prm4_type, ref stringBuilder);
		ParseFloat(dictionary, "prm4_val", ref target.prm4_val, ref stringBuilder);
		ParseInt(dictionary, "prm5_type", ref target.prm5_type, ref stringBuilder);
		ParseFloat(dictionary, "prm5_val", ref target.prm5_val, ref stringBuilder);
		ParseInt(dictionary, "prm6_type", ref target.prm6_type, ref stringBuilder);
		ParseFloat(dictionary, "prm6_val", ref target.prm6_val, ref stringBuilder);
		ParseInt(dictionary, "prm7_type", ref target.prm7_type, ref stringBuilder);
		ParseFloat(dictionary, "prm7_val", ref target.prm7_val, ref stringBuilder);
		ParseInt(dictionary, "prm8_type", ref target.prm8_type, ref stringBuilder);
		ParseFloat(dictionary, "prm8_val", ref target.prm8_val, ref stringBuilder);
		ParseInt(dictionary, "prm9_type", ref target.prm9_type, ref stringBuilder);
		ParseFloat(dictionary, "prm9_val", ref target.prm9_val, ref stringBuilder);
		ParseInt(dictionary, "prm10_type", ref target.prm10_type, ref stringBuilder);
		ParseFloat(dictionary, "prm10_val", ref target.prm10_val, ref stringBuilder);
		// The text fields image and detail are read as strings, with numeric fields between them.
		ParseString(dictionary, "image", ref target.image, ref stringBuilder);
		ParseInt(dictionary, "cost", ref target.cost, ref stringBuilder);
		ParseInt(dictionary, "growth_id", ref target.growth_id, ref stringBuilder);
		ParseString(dictionary, "detail", ref target.detail, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper: stName must hold a map, which is parsed into a newly created target.
	/// </summary>
	public static void ParseStruct_SSvSkillUnitArenaPilotBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSkillUnitArenaPilotBaseData target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			target = new SSvSkillUnitArenaPilotBaseData();
			Dictionary<string, object> dictionary1 = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvSkillUnitArenaPilotBaseData_Core(dictionary1, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Flat array wrapper; the array length equals the list's item count.
	/// </summary>
	public static void ParseStructArray_SSvSkillUnitArenaPilotBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSkillUnitArenaPilotBaseData[] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list1 = (List<object>)dictionary[stName];
			target = new SSvSkillUnitArenaPilotBaseData[list1.Count];
			int i1 = 0;
			foreach (object o1 in list1) {
				target[i1] = new SSvSkillUnitArenaPilotBaseData();
				Dictionary<string, object> dictionary1 = (Dictionary<string, object>)o1;
				ParseStruct_SSvSkillUnitArenaPilotBaseData_Core(dictionary1, ref target[i1], ref stringBuilder);
				i1++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged wrapper. With many fields per record, a large nested list here means many helper
	/// calls, 29 per element.
	/// </summary>
	public static void ParseStructArrayArray_SSvSkillUnitArenaPilotBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSkillUnitArenaPilotBaseData[][] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list1 = (List<object>)dictionary[stName];
			target = new SSvSkillUnitArenaPilotBaseData[list1.Count][];
			int i1 = 0;
			foreach (object o1 in list1) {
				target[i1] = new SSvSkillUnitArenaPilotBaseData[((List<object>)o1).Count];
				int i2 = 0;
				foreach (object o2 in ((List<object>)o1)) {
					target[i1][i2] = new SSvSkillUnitArenaPilotBaseData();
					Dictionary<string, object> dictionary1 = (Dictionary<string, object>)o2;
					ParseStruct_SSvSkillUnitArenaPilotBaseData_Core(dictionary1, ref target[i1][i2], ref stringBuilder);
					i2++;
				}
				i1++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads a growth cost record with 14 int keys. After id come three item slots, each with
	/// item_idN, item_numN and item_ppack_numN, followed by two cp pairs: cp_free with
	/// cp_free_ppack, and cp_buy with cp_buy_ppack.
	/// </summary>
	private static void ParseStruct_SSvPilotChipGrowthBaseData_Core(Dictionary<string, object> dictionary, ref SSvPilotChipGrowthBaseData target, ref StringBuilder stringBuilder) {
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "item_id1", ref target.item_id1, ref stringBuilder);
		ParseInt(dictionary, "item_num1", ref target.item_num1, ref stringBuilder);
		ParseInt(dictionary, "item_ppack_num1", ref target.item_ppack_num1, ref stringBuilder);
		ParseInt(dictionary, "item_id2", ref target.item_id2, ref stringBuilder);
		ParseInt(dictionary, "item_num2", ref target.item_num2, ref stringBuilder);
		ParseInt(dictionary, "item_ppack_num2", ref target.item_ppack_num2, ref stringBuilder);
		ParseInt(dictionary, "item_id3", ref target.item_id3, ref stringBuilder);
		ParseInt(dictionary, "item_num3", ref target.item_num3, ref stringBuilder);
		ParseInt(dictionary, "item_ppack_num3", ref target.item_ppack_num3, ref stringBuilder);
		ParseInt(dictionary, "cp_free", ref target.cp_free, ref stringBuilder);
		ParseInt(dictionary, "cp_free_ppack", ref target.cp_free_ppack, ref stringBuilder);
		ParseInt(dictionary, "cp_buy", ref target.cp_buy, ref stringBuilder);
		ParseInt(dictionary, "cp_buy_ppack", ref target.cp_buy_ppack, ref stringBuilder);
	}

	/// <summary>
	/// Replaces target with a new record and fills it from the map under stName. A missing key is
	/// only logged.
	/// </summary>
	public static void ParseStruct_SSvPilotChipGrowthBaseData(Dictionary<string, object> dictionary, string stName, ref SSvPilotChipGrowthBaseData target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			target = new SSvPilotChipGrowthBaseData();
			Dictionary<string, object> dictionary1 = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvPilotChipGrowthBaseData_Core(dictionary1, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// One record per list item in order. A non-map item makes the cast throw, and the slots
	/// already filled stay in the new array.
	/// </summary>
	public static void ParseStructArray_SSvPilotChipGrowthBaseData(Dictionary<string, object> dictionary, string stName, ref SSvPilotChipGrowthBaseData[] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list1 = (List<object>)dictionary[stName];
			target = new SSvPilotChipGrowthBaseData[list1.Count];
			int i1 = 0;
			foreach (object o1 in list1) {
				target[i1] = new SSvPilotChipGrowthBaseData();
				Dictionary<string, object> dictionary1 = (Dictionary<string, object>)o1;
				ParseStruct_SSvPilotChipGrowthBaseData_Core(dictionary1, ref target[i1], ref stringBuilder);
				i1++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged form for growth cost records, each row sized from its own inner list.
	/// </summary>
	public static void ParseStructArrayArray_SSvPilotChipGrowthBaseData(Dictionary<string, object> dictionary, string stName, ref SSvPilotChipGrowthBaseData[][] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list1 = (List<object>)dictionary[stName];
			target = new SSvPilotChipGrowthBaseData[list1.Count][];
			int i1 = 0;
			foreach (object o1 in list1) {
				target[i1] = new SSvPilotChipGrowthBaseData[((List<object>)o1).Count];
				int i2 = 0;
				foreach (object o2 in ((List<object>)o1)) {
					target[i1][i2] = new SSvPilotChipGrowthBaseData();
					Dictionary<string, object> dictionary1 = (Dictionary<string, object>)o2;
					ParseStruct_SSvPilotChipGrowthBaseData_Core(dictionary1, ref target[i1][i2], ref stringBuilder);
					i2++;
				}
				i1++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Rank growth record. After id comes one triple per rank from 2 to 5, growth_id_rankN,
	/// bonus_type_rankN and bonus_val_rankN, for 13 int keys in all. The code reads no rank1
	/// triple.
	/// </summary>
	private static void ParseStruct_SSvPilotChipRankGrowthBaseData_Core(Dictionary<string, object> dictionary, ref SSvPilotChipRankGrowthBaseData target, ref StringBuilder stringBuilder) {
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "growth_id_rank2", ref target.growth_id_rank2, ref stringBuilder);
		ParseInt(dictionary, "bonus_type_rank2", ref target.bonus_type_rank2, ref stringBuilder);
		ParseInt(dictionary, "bonus_val_rank2", ref target.bonus_val_rank2, ref stringBuilder);
		ParseInt(dictionary, "growth_id_rank3", ref target.growth_id_rank3, ref stringBuilder);
		ParseInt(dictionary, "bonus_type_rank3", ref target.bonus_type_rank3, ref stringBuilder);
		ParseInt(dictionary, "bonus_val_rank3", ref target.bonus_val_rank3, ref stringBuilder);
		ParseInt(dictionary, "growth_id_rank4", ref target.growth_id_rank4, ref stringBuilder);
		ParseInt(dictionary, "bonus_type_rank4", ref target.bonus_type_rank4, ref stringBuilder);
		ParseInt(dictionary, "bonus_val_rank4", ref target.bonus_val_rank4, ref stringBuilder);
		ParseInt(dictionary, "growth_id_rank5", ref target.growth_id_rank5, ref stringBuilder);
		ParseInt(dictionary, "bonus_type_rank5", ref target.bonus_type_rank5, ref stringBuilder);
		ParseInt(dictionary, "bonus_val_rank5", ref target.bonus_val_rank5, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for rank growth data, following the same pattern of reset, cast and
	/// then _Core.
	/// </summary>
	public static void ParseStruct_SSvPilotChipRankGrowthBaseData(Dictionary<string, object> dictionary, string stName, ref SSvPilotChipRankGrowthBaseData target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			target = new SSvPilotChipRankGrowthBaseData();
			Dictionary<string, object> dictionary1 = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvPilotChipRankGrowthBaseData_Core(dictionary1, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Flat array wrapper; an empty list gives a zero-length array.
	/// </summary>
	public static void ParseStructArray_SSvPilotChipRankGrowthBaseData(Dictionary<string, object> dictionary, string stName, ref SSvPilotChipRankGrowthBaseData[] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list1 = (List<object>)dictionary[stName];
			target = new SSvPilotChipRankGrowthBaseData[list1.Count];
			int i1 = 0;
			foreach (object o1 in list1) {
				target[i1] = new SSvPilotChipRankGrowthBaseData();
				Dictionary<string, object> dictionary1 = (Dictionary<string, object>)o1;
				ParseStruct_SSvPilotChipRankGrowthBaseData_Core(dictionary1, ref target[i1], ref stringBuilder);
				i1++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged wrapper; [[x],[y,z]] becomes rows of length 1 and 2.
	/// </summary>
	public static void ParseStructArrayArray_SSvPilotChipRankGrowthBaseData(Dictionary<string, object> dictionary, string stName, ref SSvPilotChipRankGrowthBaseData[][] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list1 = (List<object>)dictionary[stName];
			target = new SSvPilotChipRankGrowthBaseData[list1.Count][];
			int i1 = 0;
			foreach (object o1 in list1) {
				target[i1] = new SSvPilotChipRankGrowthBaseData[((List<object>)o1).Count];
				int i2 = 0;
				foreach (object o2 in ((List<object>)o1)) {
					target[i1][i2] = new SSvPilotChipRankGrowthBaseData();
					Dictionary<string, object> dictionary1 = (Dictionary<string, object>)o2;
					ParseStruct_SSvPilotChipRankGrowthBaseData_Core(dictionary1, ref target[i1][i2], ref stringBuilder);
					i2++;
				}
				i1++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads three keys. skill_pos goes through ParseByte, so the field is a byte and can hold only
	/// 0 to 255, while pilot_chip_id and skill_id are ints.
	/// </summary>
	private static void ParseStruct_SSvPilotChipSkillBaseData_Core(Dictionary<string, object> dictionary, ref SSvPilotChipSkillBaseData target, ref StringBuilder stringBuilder) {
		ParseInt(dictionary, "pilot_chip_id", ref target.pilot_chip_id, ref stringBuilder);
		ParseByte(dictionary, "skill_pos", ref target.skill_pos, ref stringBuilder);
		ParseInt(dictionary, "skill_id", ref target.skill_id, ref stringBuilder);
	}

	/// <summary>
	/// Parses the nested map under stName into a fresh record, or logs "convert error " plus
	/// stName.
	/// </summary>
	public static void ParseStruct_SSvPilotChipSkillBaseData(Dictionary<string, object> dictionary, string stName, ref SSvPilotChipSkillBaseData target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			target = new SSvPilotChipSkillBaseData();
			Dictionary<string, object> dictionary1 = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvPilotChipSkillBaseData_Core(dictionary1, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Flat array wrapper for chip skill records, in list order.
	/// </summary>
	public static void ParseStructArray_SSvPilotChipSkillBaseData(Dictionary<string, object> dictionary, string stName, ref SSvPilotChipSkillBaseData[] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list1 = (List<object>)dictionary[stName];
			target = new SSvPilotChipSkillBaseData[list1.Count];
			int i1 = 0;
			foreach (object o1 in list1) {
				target[i1] = new SSvPilotChipSkillBaseData();
				Dictionary<string, object> dictionary1 = (Dictionary<string, object>)o1;
				ParseStruct_SSvPilotChipSkillBaseData_Core(dictionary1, ref target[i1], ref stringBuilder);
				i1++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged wrapper for chip skill records; each inner list must hold maps only.
	/// </summary>
	public static void ParseStructArrayArray_SSvPilotChipSkillBaseData(Dictionary<string, object> dictionary, string stName, ref SSvPilotChipSkillBaseData[][] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list1 = (List<object>)dictionary[stName];
			target = new SSvPilotChipSkillBaseData[list1.Count][];
			int i1 = 0;
			foreach (object o1 in list1) {
				target[i1] = new SSvPilotChipSkillBaseData[((List<object>)o1).Count];
				int i2 = 0;
				foreach (object o2 in ((List<object>)o1)) {
					target[i1][i2] = new SSvPilotChipSkillBaseData();
					Dictionary<string, object> dictionary1 = (Dictionary<string, object>)o2;
					ParseStruct_SSvPilotChipSkillBaseData_Core(dictionary1, ref target[i1][i2], ref stringBuilder);
					i2++;
				}
				i1++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads six int keys. category is an int here, whereas the message filter category record
	/// below reads its category as a string.
	/// </summary>
	private static void ParseStruct_SSvSortFilterBaseData_Core(Dictionary<string, object> dictionary, ref SSvSortFilterBaseData target, ref StringBuilder stringBuilder) {
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ParseInt(dictionary, "number", ref target.number, ref stringBuilder);
		ParseInt(dictionary, "skl_id", ref target.skl_id, ref stringBuilder);
		ParseInt(dictionary, "category", ref target.category, ref stringBuilder);
		ParseInt(dictionary, "m_effect_id", ref target.m_effect_id, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper: resets target, casts the stName value to a map and fills it.
	/// </summary>
	public static void ParseStruct_SSvSortFilterBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSortFilterBaseData target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			target = new SSvSortFilterBaseData();
			Dictionary<string, object> dictionary1 = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvSortFilterBaseData_Core(dictionary1, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Flat array wrapper for sort filter records; the length follows the list count.
	/// </summary>
	public static void ParseStructArray_SSvSortFilterBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSortFilterBaseData[] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list1 = (List<object>)dictionary[stName];
			target = new SSvSortFilterBaseData[list1.Count];
			int i1 = 0;
			foreach (object o1 in list1) {
				target[i1] = new SSvSortFilterBaseData();
				Dictionary<string, object> dictionary1 = (Dictionary<string, object>)o1;
				ParseStruct_SSvSortFilterBaseData_Core(dictionary1, ref target[i1], ref stringBuilder);
				i1++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged wrapper for sort filter records; rows may have different lengths.
	/// </summary>
	public static void ParseStructArrayArray_SSvSortFilterBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSortFilterBaseData[][] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list1 = (List<object>)dictionary[stName];
			target = new SSvSortFilterBaseData[list1.Count][];
			int i1 = 0;
			foreach (object o1 in list1) {
				target[i1] = new SSvSortFilterBaseData[((List<object>)o1).Count];
				int i2 = 0;
				foreach (object o2 in ((List<object>)o1)) {
					target[i1][i2] = new SSvSortFilterBaseData();
					Dictionary<string, object> dictionary1 = (Dictionary<string, object>)o2;
					ParseStruct_SSvSortFilterBaseData_Core(dictionary1, ref target[i1][i2], ref stringBuilder);
					i2++;
				}
				i1++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads two keys: id as an int and category as a string.
	/// </summary>
	private static void ParseStruct_SSvMessageFilterCategoryBaseData_Core(Dictionary<string, object> dictionary, ref SSvMessageFilterCategoryBaseData target, ref StringBuilder stringBuilder) {
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseString(dictionary, "category", ref target.category, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper. The stName value must be a map; otherwise the cast throws after
	/// target has already been replaced.
	/// </summary>
	public static void ParseStruct_SSvMessageFilterCategoryBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMessageFilterCategoryBaseData target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			target = new SSvMessageFilterCategoryBaseData();
			Dictionary<string, object> dictionary1 = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvMessageFilterCategoryBaseData_Core(dictionary1, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Flat array wrapper. Each item becomes one record in list order, and a missing key is only
	/// logged, leaving target unchanged.
	/// </summary>
	public static void ParseStructArray_SSvMessageFilterCategoryBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMessageFilterCategoryBaseData[] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list1 = (List<object>)dictionary[stName];
			target = new SSvMessageFilterCategoryBaseData[list1.Count];
			int i1 = 0;
			foreach (object o1 in list1) {
				target[i1] = new SSvMessageFilterCategoryBaseData();
				Dictionary<string, object> dictionary1 = (Dictionary<string, object>)o1;
				ParseStruct_SSvMessageFilterCategoryBaseData_Core(dictionary1, ref target[i1], ref stringBuilder);
				i1++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
}
