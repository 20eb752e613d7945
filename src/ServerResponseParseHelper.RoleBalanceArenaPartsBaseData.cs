/*
 * Converts already-decoded server data, held as nested Dictionary<string, object> and List<object>
 * values, into typed records for role balance, arena, drama, parts, quest, unit and guild title
 * data. For each record type, a private core method copies named keys into the target's fields
 * through the class's ParseInt, ParseFloat, ParseByte, ParseShort, ParseLong and ParseString
 * helpers. Public wrappers find the record under a key name and call that core method for a single
 * value, a flat array or a jagged array. An absent key throws nothing: the wrapper appends
 * "convert error " plus the key name to the shared StringBuilder and leaves the target as it was.
 * A value of the wrong shape is not caught, so a failed cast throws InvalidCastException out to
 * the caller.
 */
using System.Collections.Generic;

public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Fills role as an int and ten ratio fields as floats, with one helper call per key. Each call
	/// reads its own key into its own field, so the order of the calls only decides the order in
	/// which the helpers may append to stringBuilder. The key strings are the only link between the
	/// data and the fields, so they must match the server's names exactly.
	/// </summary>
	private static void ParseStruct_SSvUnitRoleBalanceBaseData_Core( Dictionary<string, object> dictionary, ref SSvUnitRoleBalanceBaseData target, ref System.Text.StringBuilder stringBuilder )
	{
		ParseInt( dictionary, "role", ref target.role, ref stringBuilder );
		ParseFloat( dictionary, "to_atk", ref target.to_atk, ref stringBuilder );
		ParseFloat( dictionary, "to_sht", ref target.to_sht, ref stringBuilder );
		ParseFloat( dictionary, "to_tnk", ref target.to_tnk, ref stringBuilder );
		ParseFloat( dictionary, "to_brv", ref target.to_brv, ref stringBuilder );
		ParseFloat( dictionary, "to_can", ref target.to_can, ref stringBuilder );
		ParseFloat( dictionary, "to_all_atk", ref target.to_all_atk, ref stringBuilder );
		ParseFloat( dictionary, "to_all_sht", ref target.to_all_sht, ref stringBuilder );
		ParseFloat( dictionary, "blw", ref target.blw, ref stringBuilder );
		ParseFloat( dictionary, "range", ref target.range, ref stringBuilder );
		ParseFloat( dictionary, "range_rate", ref target.range_rate, ref stringBuilder );
	}

	/// <summary>
	/// Reads one record stored under stName. The key test runs first, so the indexer below cannot
	/// throw KeyNotFoundException. When the key is absent, the only effect is one "convert error
	/// &lt;stName&gt;" line, and target keeps whatever value the caller passed in.
	/// </summary>
	public static void ParseStruct_SSvUnitRoleBalanceBaseData( Dictionary<string, object> dictionary, string stName, ref SSvUnitRoleBalanceBaseData target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			// Replacing target before parsing means no value from an earlier parse carries over.
			// Every field starts from what the parameterless constructor gives, and only the
			// helper calls change it after that.
			target = new SSvUnitRoleBalanceBaseData();

			// The value must itself be a Dictionary<string, object>; any other type throws
			// InvalidCastException here. A null value passes the cast and reaches the core method
			// as null.
			Dictionary<string, object> structDictionary = (Dictionary<string, object>)dictionary[stName];

			ParseStruct_SSvUnitRoleBalanceBaseData_Core( structDictionary, ref target, ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds an array with one record per element of the list stored under stName, in list order.
	/// For a list of three dictionaries, target becomes a new array of length 3 and i runs 0, 1, 2.
	/// An empty list yields a zero-length array, not null. The caller's old array is replaced, not
	/// reused.
	/// </summary>
	public static void ParseStructArray_SSvUnitRoleBalanceBaseData( Dictionary<string, object> dictionary, string stName, ref SSvUnitRoleBalanceBaseData[] target, ref System.Text.StringBuilder stringBuilder )
	{
		if (dictionary.ContainsKey(stName))
		{
			// A null value under the key passes this cast, and the Count read below then throws
			// NullReferenceException.
			List<object> structDictionaryList = (List<object>)dictionary[stName];

			target = new SSvUnitRoleBalanceBaseData[structDictionaryList.Count];

			int i = 0;
			// The index i is kept by hand beside the foreach. It stays within bounds because the
			// array was sized from the same list's Count.
			foreach ( var structDictionaryElement in structDictionaryList )
			{
				target[i] = new SSvUnitRoleBalanceBaseData();

				Dictionary<string, object> structDictionary = (Dictionary<string, object>)structDictionaryElement;

				// Passing target[i] by ref lets the core method write straight into the array
				// slot, so no copy has to be stored back afterwards.
				ParseStruct_SSvUnitRoleBalanceBaseData_Core( structDictionary, ref target[i], ref stringBuilder );

				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds a jagged array from a list of lists under stName. Each inner list gets its own array
	/// sized to its own count, so rows can differ in length. For example, the outer list [[a, b],
	/// []] gives target a length of 2, with target[0] of length 2 and target[1] of length 0.
	/// </summary>
	public static void ParseStructArrayArray_SSvUnitRoleBalanceBaseData( Dictionary<string, object> dictionary, string stName, ref SSvUnitRoleBalanceBaseData[][] target, ref System.Text.StringBuilder stringBuilder )
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> structDictionaryListOuter = (List<object>)dictionary[stName];

			target = new SSvUnitRoleBalanceBaseData[structDictionaryListOuter.Count][];

			int i = 0;
			// The typed foreach casts each outer element to List<object>, so an outer element that
			// is a dictionary or a scalar throws InvalidCastException at this point.
			foreach ( List<object> structDictionaryListInner in structDictionaryListOuter )
			{
				target[i] = new SSvUnitRoleBalanceBaseData[structDictionaryListInner.Count];

				// j restarts at zero for each row, so it counts positions within the current inner
				// list only.
				int j = 0;
				foreach ( object structDictionaryElement in structDictionaryListInner )
				{
					target[i][j] = new SSvUnitRoleBalanceBaseData();

					Dictionary<string, object> structDictionary = (Dictionary<string, object>)structDictionaryElement;

					// Both indexes select the slot written by ref; i picks the row and j picks the
					// element within it.
					ParseStruct_SSvUnitRoleBalanceBaseData_Core( structDictionary, ref target[i][j], ref stringBuilder );

					j++;
				}

				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Reads the same eleven keys, with the same int and float helpers, as the role balance core
	/// above, but into the arena record type. A key renamed for one of the two types has to be
	/// changed in each method separately.
	/// </summary>
	private static void ParseStruct_SSvUnitRoleBalanceArenaBaseData_Core( Dictionary<string, object> dictionary, ref SSvUnitRoleBalanceArenaBaseData target, ref System.Text.StringBuilder stringBuilder )
	{
		ParseInt( dictionary, "role", ref target.role, ref stringBuilder );
		ParseFloat( dictionary, "to_atk", ref target.to_atk, ref stringBuilder );
		ParseFloat( dictionary, "to_sht", ref target.to_sht, ref stringBuilder );
		ParseFloat( dictionary, "to_tnk", ref target.to_tnk, ref stringBuilder );
		ParseFloat( dictionary, "to_brv", ref target.to_brv, ref stringBuilder );
		ParseFloat( dictionary, "to_can", ref target.to_can, ref stringBuilder );
		ParseFloat( dictionary, "to_all_atk", ref target.to_all_atk, ref stringBuilder );
		ParseFloat( dictionary, "to_all_sht", ref target.to_all_sht, ref stringBuilder );
		ParseFloat( dictionary, "blw", ref target.blw, ref stringBuilder );
		ParseFloat( dictionary, "range", ref target.range, ref stringBuilder );
		ParseFloat( dictionary, "range_rate", ref target.range_rate, ref stringBuilder );
	}

	/// <summary>
	/// Follows the same single-record flow as the role balance wrapper, using the arena type. A
	/// missing key logs "convert error &lt;stName&gt;" and leaves target unchanged.
	/// </summary>
	public static void ParseStruct_SSvUnitRoleBalanceArenaBaseData( Dictionary<string, object> dictionary, string stName, ref SSvUnitRoleBalanceArenaBaseData target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			target = new SSvUnitRoleBalanceArenaBaseData();

			// A value under stName that is not a Dictionary<string, object> throws
			// InvalidCastException before any field is read.
			Dictionary<string, object> structDictionary = (Dictionary<string, object>)dictionary[stName];

			ParseStruct_SSvUnitRoleBalanceArenaBaseData_Core( structDictionary, ref target, ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Arena array variant: the array length equals the list count, elements are filled in list
	/// order, and the call replaces target entirely.
	/// </summary>
	public static void ParseStructArray_SSvUnitRoleBalanceArenaBaseData( Dictionary<string, object> dictionary, string stName, ref SSvUnitRoleBalanceArenaBaseData[] target, ref System.Text.StringBuilder stringBuilder )
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> structDictionaryList = (List<object>)dictionary[stName];

			target = new SSvUnitRoleBalanceArenaBaseData[structDictionaryList.Count];

			int i = 0;
			foreach ( var structDictionaryElement in structDictionaryList )
			{
				target[i] = new SSvUnitRoleBalanceArenaBaseData();

				// target is a ref parameter and was already assigned above. If an element fails
				// this cast, the caller's variable already holds the new array, with earlier slots
				// filled and this slot and later ones left as they were allocated.
				Dictionary<string, object> structDictionary = (Dictionary<string, object>)structDictionaryElement;

				ParseStruct_SSvUnitRoleBalanceArenaBaseData_Core( structDictionary, ref target[i], ref stringBuilder );

				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Arena jagged variant: the outer length comes from the outer list, and each row is sized from
	/// its own inner list.
	/// </summary>
	public static void ParseStructArrayArray_SSvUnitRoleBalanceArenaBaseData( Dictionary<string, object> dictionary, string stName, ref SSvUnitRoleBalanceArenaBaseData[][] target, ref System.Text.StringBuilder stringBuilder )
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> structDictionaryListOuter = (List<object>)dictionary[stName];

			target = new SSvUnitRoleBalanceArenaBaseData[structDictionaryListOuter.Count][];

			int i = 0;
			foreach ( List<object> structDictionaryListInner in structDictionaryListOuter )
			{
				// A row is allocated before any of its elements are parsed, so an inner list with
				// no entries becomes an empty array, not null.
				target[i] = new SSvUnitRoleBalanceArenaBaseData[structDictionaryListInner.Count];

				int j = 0;
				foreach ( object structDictionaryElement in structDictionaryListInner )
				{
					target[i][j] = new SSvUnitRoleBalanceArenaBaseData();

					Dictionary<string, object> structDictionary = (Dictionary<string, object>)structDictionaryElement;

					ParseStruct_SSvUnitRoleBalanceArenaBaseData_Core( structDictionary, ref target[i][j], ref stringBuilder );

					j++;
				}

				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Reads id and m_id as int, disp_type as a byte, start and end as long, and message as a
	/// string. The width of each field is set by which helper is called, so changing a field's type
	/// also means changing its call here.
	/// </summary>
	private static void ParseStruct_SSvTwitterBaseData_Core( Dictionary<string, object> dictionary, ref SSvTwitterBaseData target, ref System.Text.StringBuilder stringBuilder )
	{
		ParseInt( dictionary, "id", ref target.id, ref stringBuilder );
		ParseByte( dictionary, "disp_type", ref target.disp_type, ref stringBuilder );
		ParseInt( dictionary, "m_id", ref target.m_id, ref stringBuilder );
		ParseLong( dictionary, "start", ref target.start, ref stringBuilder );
		ParseLong( dictionary, "end", ref target.end, ref stringBuilder );
		ParseString( dictionary, "message", ref target.message, ref stringBuilder );
	}

	/// <summary>
	/// Reads a single record of this type under stName. An absent key appends "convert error
	/// &lt;stName&gt;" and returns without touching target.
	/// </summary>
	public static void ParseStruct_SSvTwitterBaseData( Dictionary<string, object> dictionary, string stName, ref SSvTwitterBaseData target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			target = new SSvTwitterBaseData();

			Dictionary<string, object> structDictionary = (Dictionary<string, object>)dictionary[stName];

			ParseStruct_SSvTwitterBaseData_Core( structDictionary, ref target, ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds an array of these records, one per list element and in the same order. An empty list
	/// gives a length of 0, and the previous array is discarded.
	/// </summary>
	public static void ParseStructArray_SSvTwitterBaseData( Dictionary<string, object> dictionary, string stName, ref SSvTwitterBaseData[] target, ref System.Text.StringBuilder stringBuilder )
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> structDictionaryList = (List<object>)dictionary[stName];

			target = new SSvTwitterBaseData[structDictionaryList.Count];

			int i = 0;
			foreach ( var structDictionaryElement in structDictionaryList )
			{
				target[i] = new SSvTwitterBaseData();

				Dictionary<string, object> structDictionary = (Dictionary<string, object>)structDictionaryElement;

				// Each slot is created just before it is filled, so a slot is never left at its
				// array default once this call returns.
				ParseStruct_SSvTwitterBaseData_Core( structDictionary, ref target[i], ref stringBuilder );

				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds a jagged array of these records. For an outer list of three inner lists with 1, 0 and
	/// 2 entries, the result has rows of length 1, 0 and 2.
	/// </summary>
	public static void ParseStructArrayArray_SSvTwitterBaseData( Dictionary<string, object> dictionary, string stName, ref SSvTwitterBaseData[][] target, ref System.Text.StringBuilder stringBuilder )
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> structDictionaryListOuter = (List<object>)dictionary[stName];

			target = new SSvTwitterBaseData[structDictionaryListOuter.Count][];

			int i = 0;
			// Every outer element must be a List<object>; the foreach cast throws
			// InvalidCastException on anything else.
			foreach ( List<object> structDictionaryListInner in structDictionaryListOuter )
			{
				target[i] = new SSvTwitterBaseData[structDictionaryListInner.Count];

				int j = 0;
				foreach ( object structDictionaryElement in structDictionaryListInner )
				{
					target[i][j] = new SSvTwitterBaseData();

					Dictionary<string, object> structDictionary = (Dictionary<string, object>)structDictionaryElement;

					ParseStruct_SSvTwitterBaseData_Core( structDictionary, ref target[i][j], ref stringBuilder );

					j++;
				}

				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Reads id and timing as int and story as a string, with three independent calls.
	/// </summary>
	private static void ParseStruct_SSvArenaDramaBaseData_Core( Dictionary<string, object> dictionary, ref SSvArenaDramaBaseData target, ref System.Text.StringBuilder stringBuilder )
	{
		ParseInt( dictionary, "id", ref target.id, ref stringBuilder );
		ParseInt( dictionary, "timing", ref target.timing, ref stringBuilder );
		ParseString( dictionary, "story", ref target.story, ref stringBuilder );
	}

	/// <summary>
	/// Reads a single drama record under stName. The fresh instance ensures that fields not set by
	/// the helpers keep their constructor values rather than values from earlier data.
	/// </summary>
	public static void ParseStruct_SSvArenaDramaBaseData( Dictionary<string, object> dictionary, string stName, ref SSvArenaDramaBaseData target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			target = new SSvArenaDramaBaseData();

			Dictionary<string, object> structDictionary = (Dictionary<string, object>)dictionary[stName];

			ParseStruct_SSvArenaDramaBaseData_Core( structDictionary, ref target, ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds an array of drama records, sized from the list count and filled in list order.
	/// </summary>
	public static void ParseStructArray_SSvArenaDramaBaseData( Dictionary<string, object> dictionary, string stName, ref SSvArenaDramaBaseData[] target, ref System.Text.StringBuilder stringBuilder )
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> structDictionaryList = (List<object>)dictionary[stName];

			target = new SSvArenaDramaBaseData[structDictionaryList.Count];

			int i = 0;
			foreach ( var structDictionaryElement in structDictionaryList )
			{
				target[i] = new SSvArenaDramaBaseData();

				Dictionary<string, object> structDictionary = (Dictionary<string, object>)structDictionaryElement;

				// The element dictionary is passed straight to the core method, so its keys are
				// read directly from it with no further nesting.
				ParseStruct_SSvArenaDramaBaseData_Core( structDictionary, ref target[i], ref stringBuilder );

				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds a jagged array of drama records. The outer and inner sizes come from their own lists,
	/// and an empty outer list gives a zero-length target.
	/// </summary>
	public static void ParseStructArrayArray_SSvArenaDramaBaseData( Dictionary<string, object> dictionary, string stName, ref SSvArenaDramaBaseData[][] target, ref System.Text.StringBuilder stringBuilder )
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> structDictionaryListOuter = (List<object>)dictionary[stName];

			target = new SSvArenaDramaBaseData[structDictionaryListOuter.Count][];

			int i = 0;
			foreach ( List<object> structDictionaryListInner in structDictionaryListOuter )
			{
				target[i] = new SSvArenaDramaBaseData[structDictionaryListInner.Count];

				int j = 0;
				foreach ( object structDictionaryElement in structDictionaryListInner )
				{
					target[i][j] = new SSvArenaDramaBaseData();

					Dictionary<string, object> structDictionary = (Dictionary<string, object>)structDictionaryElement;

					ParseStruct_SSvArenaDramaBaseData_Core( structDictionary, ref target[i][j], ref stringBuilder );

					j++;
				}

				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Reads id, equip, rarity, attr, set_lv and sell_gold as int, and name as a string.
	/// </summary>
	private static void ParseStruct_SSvArenaPartsBaseData_Core( Dictionary<string, object> dictionary, ref SSvArenaPartsBaseData target, ref System.Text.StringBuilder stringBuilder )
	{
		ParseInt( dictionary, "id", ref target.id, ref stringBuilder );
		ParseString( dictionary, "name", ref target.name, ref stringBuilder );
		ParseInt( dictionary, "equip", ref target.equip, ref stringBuilder );
		ParseInt( dictionary, "rarity", ref target.rarity, ref stringBuilder );
		ParseInt( dictionary, "attr", ref target.attr, ref stringBuilder );
		ParseInt( dictionary, "set_lv", ref target.set_lv, ref stringBuilder );
		ParseInt( dictionary, "sell_gold", ref target.sell_gold, ref stringBuilder );
	}

	/// <summary>
	/// Reads a single parts record under stName. An absent key adds one "convert error
	/// &lt;stName&gt;" line and leaves target as passed in.
	/// </summary>
	public static void ParseStruct_SSvArenaPartsBaseData( Dictionary<string, object> dictionary, string stName, ref SSvArenaPartsBaseData target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			target = new SSvArenaPartsBaseData();

			Dictionary<string, object> structDictionary = (Dictionary<string, object>)dictionary[stName];

			ParseStruct_SSvArenaPartsBaseData_Core( structDictionary, ref target, ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds an array of parts records, one per list element, with indexes matching list
	/// positions.
	/// </summary>
	public static void ParseStructArray_SSvArenaPartsBaseData( Dictionary<string, object> dictionary, string stName, ref SSvArenaPartsBaseData[] target, ref System.Text.StringBuilder stringBuilder )
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> structDictionaryList = (List<object>)dictionary[stName];

			target = new SSvArenaPartsBaseData[structDictionaryList.Count];

			int i = 0;
			foreach ( var structDictionaryElement in structDictionaryList )
			{
				target[i] = new SSvArenaPartsBaseData();

				Dictionary<string, object> structDictionary = (Dictionary<string, object>)structDictionaryElement;

				ParseStruct_SSvArenaPartsBaseData_Core( structDictionary, ref target[i], ref stringBuilder );

				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds a jagged array of parts records, where row i corresponds to the i-th inner list.
	/// </summary>
	public static void ParseStructArrayArray_SSvArenaPartsBaseData( Dictionary<string, object> dictionary, string stName, ref SSvArenaPartsBaseData[][] target, ref System.Text.StringBuilder stringBuilder )
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> structDictionaryListOuter = (List<object>)dictionary[stName];

			target = new SSvArenaPartsBaseData[structDictionaryListOuter.Count][];

			int i = 0;
			foreach ( List<object> structDictionaryListInner in structDictionaryListOuter )
			{
				// The row length is taken from the inner list itself, not from the outer count, so
				// the rows need not be equal in length.
				target[i] = new SSvArenaPartsBaseData[structDictionaryListInner.Count];

				int j = 0;
				foreach ( object structDictionaryElement in structDictionaryListInner )
				{
					target[i][j] = new SSvArenaPartsBaseData();

					Dictionary<string, object> structDictionary = (Dictionary<string, object>)structDictionaryElement;

					ParseStruct_SSvArenaPartsBaseData_Core( structDictionary, ref target[i][j], ref stringBuilder );

					j++;
				}

				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Reads 35 keys: three strings (name, leader_name, text_hint), two shorts (stamina, lv), one
	/// byte (leader_limit) and 29 ints. The key text and the field name are written separately on
	/// each line, so keeping them paired is up to this list.
	/// </summary>
	private static void ParseStruct_SSvQuestArenaSeihaBaseData_Core( Dictionary<string, object> dictionary, ref SSvQuestArenaSeihaBaseData target, ref System.Text.StringBuilder stringBuilder )
	{
		ParseInt( dictionary, "id", ref target.id, ref stringBuilder );
		ParseInt( dictionary, "story_id", ref target.story_id, ref stringBuilder );
		ParseString( dictionary, "name", ref target.name, ref stringBuilder );
		ParseInt( dictionary, "group_id", ref target.group_id, ref stringBuilder );
		ParseInt( dictionary, "quest_num", ref target.quest_num, ref stringBuilder );
		ParseInt( dictionary, "x_grid", ref target.x_grid, ref stringBuilder );
		ParseInt( dictionary, "y_grid", ref target.y_grid, ref stringBuilder );
		ParseInt( dictionary, "red_core", ref target.red_core, ref stringBuilder );
		ParseInt( dictionary, "blue_core", ref target.blue_core, ref stringBuilder );
		ParseInt( dictionary, "yellow_core", ref target.yellow_core, ref stringBuilder );
		ParseInt( dictionary, "rainbow_core", ref target.rainbow_core, ref stringBuilder );
		ParseInt( dictionary, "core_drop_atk", ref target.core_drop_atk, ref stringBuilder );
		ParseInt( dictionary, "core_drop_death", ref target.core_drop_death, ref stringBuilder );
		ParseInt( dictionary, "square", ref target.square, ref stringBuilder );
		ParseInt( dictionary, "minimap_type", ref target.minimap_type, ref stringBuilder );
		ParseInt( dictionary, "map", ref target.map, ref stringBuilder );
		ParseInt( dictionary, "rank_border", ref target.rank_border, ref stringBuilder );
		// stamina and lv go through ParseShort rather than ParseInt, which matches their narrower
		// field type.
		ParseShort( dictionary, "stamina", ref target.stamina, ref stringBuilder );
		ParseShort( dictionary, "lv", ref target.lv, ref stringBuilder );
		ParseInt( dictionary, "enemy_id", ref target.enemy_id, ref stringBuilder );
		ParseInt( dictionary, "wave_max", ref target.wave_max, ref stringBuilder );
		ParseString( dictionary, "leader_name", ref target.leader_name, ref stringBuilder );
		ParseInt( dictionary, "leader_icon_id", ref target.leader_icon_id, ref stringBuilder );
		// leader_limit is the only byte-sized field in this record, so it uses ParseByte.
		ParseByte( dictionary, "leader_limit", ref target.leader_limit, ref stringBuilder );
		ParseInt( dictionary, "stage_id", ref target.stage_id, ref stringBuilder );
		ParseInt( dictionary, "rule", ref target.rule, ref stringBuilder );
		ParseInt( dictionary, "grid", ref target.grid, ref stringBuilder );
		ParseInt( dictionary, "con", ref target.con, ref stringBuilder );
		ParseInt( dictionary, "prize_type", ref target.prize_type, ref stringBuilder );
		ParseInt( dictionary, "prize_id", ref target.prize_id, ref stringBuilder );
		ParseInt( dictionary, "prize_num", ref target.prize_num, ref stringBuilder );
		ParseInt( dictionary, "sp_id", ref target.sp_id, ref stringBuilder );
		ParseInt( dictionary, "btl_cnt", ref target.btl_cnt, ref stringBuilder );
		ParseInt( dictionary, "tran", ref target.tran, ref stringBuilder );
		ParseString( dictionary, "text_hint", ref target.text_hint, ref stringBuilder );
	}

	/// <summary>
	/// Reads a single record of this quest type under stName. The value must be a dictionary that
	/// holds the 35 keys read by the core method.
	/// </summary>
	public static void ParseStruct_SSvQuestArenaSeihaBaseData( Dictionary<string, object> dictionary, string stName, ref SSvQuestArenaSeihaBaseData target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			target = new SSvQuestArenaSeihaBaseData();

			Dictionary<string, object> structDictionary = (Dictionary<string, object>)dictionary[stName];

			ParseStruct_SSvQuestArenaSeihaBaseData_Core( structDictionary, ref target, ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds an array of these quest records in list order. A list of n dictionaries gives an
	/// array of length n.
	/// </summary>
	public static void ParseStructArray_SSvQuestArenaSeihaBaseData( Dictionary<string, object> dictionary, string stName, ref SSvQuestArenaSeihaBaseData[] target, ref System.Text.StringBuilder stringBuilder )
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> structDictionaryList = (List<object>)dictionary[stName];

			target = new SSvQuestArenaSeihaBaseData[structDictionaryList.Count];

			int i = 0;
			foreach ( var structDictionaryElement in structDictionaryList )
			{
				target[i] = new SSvQuestArenaSeihaBaseData();

				Dictionary<string, object> structDictionary = (Dictionary<string, object>)structDictionaryElement;

				ParseStruct_SSvQuestArenaSeihaBaseData_Core( structDictionary, ref target[i], ref stringBuilder );

				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds a jagged array of these quest records. A failed cast partway through leaves the
	/// caller's target holding the partly built outer array, because target is assigned by ref
	/// before the loops run.
	/// </summary>
	public static void ParseStructArrayArray_SSvQuestArenaSeihaBaseData( Dictionary<string, object> dictionary, string stName, ref SSvQuestArenaSeihaBaseData[][] target, ref System.Text.StringBuilder stringBuilder )
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> structDictionaryListOuter = (List<object>)dictionary[stName];

			target = new SSvQuestArenaSeihaBaseData[structDictionaryListOuter.Count][];

			int i = 0;
			foreach ( List<object> structDictionaryListInner in structDictionaryListOuter )
			{
				target[i] = new SSvQuestArenaSeihaBaseData[structDictionaryListInner.Count];

				int j = 0;
				foreach ( object structDictionaryElement in structDictionaryListInner )
				{
					target[i][j] = new SSvQuestArenaSeihaBaseData();

					Dictionary<string, object> structDictionary = (Dictionary<string, object>)structDictionaryElement;

					ParseStruct_SSvQuestArenaSeihaBaseData_Core( structDictionary, ref target[i][j], ref stringBuilder );

					j++;
				}

				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Reads equip, rarity and main_type, all as int.
	/// </summary>
	private static void ParseStruct_SSvArenaPartsMainBaseData_Core( Dictionary<string, object> dictionary, ref SSvArenaPartsMainBaseData target, ref System.Text.StringBuilder stringBuilder )
	{
		ParseInt( dictionary, "equip", ref target.equip, ref stringBuilder );
		ParseInt( dictionary, "rarity", ref target.rarity, ref stringBuilder );
		ParseInt( dictionary, "main_type", ref target.main_type, ref stringBuilder );
	}

	/// <summary>
	/// Reads a single record of this type under stName, with the same missing-key logging and
	/// by-ref replacement as the other single-record wrappers.
	/// </summary>
	public static void ParseStruct_SSvArenaPartsMainBaseData( Dictionary<string, object> dictionary, string stName, ref SSvArenaPartsMainBaseData target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			target = new SSvArenaPartsMainBaseData();

			Dictionary<string, object> structDictionary = (Dictionary<string, object>)dictionary[stName];

			ParseStruct_SSvArenaPartsMainBaseData_Core( structDictionary, ref target, ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds an array of these records. Its length always equals the list count, even when the
	/// list is empty.
	/// </summary>
	public static void ParseStructArray_SSvArenaPartsMainBaseData( Dictionary<string, object> dictionary, string stName, ref SSvArenaPartsMainBaseData[] target, ref System.Text.StringBuilder stringBuilder )
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> structDictionaryList = (List<object>)dictionary[stName];

			target = new SSvArenaPartsMainBaseData[structDictionaryList.Count];

			int i = 0;
			foreach ( var structDictionaryElement in structDictionaryList )
			{
				target[i] = new SSvArenaPartsMainBaseData();

				Dictionary<string, object> structDictionary = (Dictionary<string, object>)structDictionaryElement;

				ParseStruct_SSvArenaPartsMainBaseData_Core( structDictionary, ref target[i], ref stringBuilder );

				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds a jagged array of these records. The outer list and every inner list must be
	/// List&lt;object&gt;, and every leaf must be a dictionary.
	/// </summary>
	public static void ParseStructArrayArray_SSvArenaPartsMainBaseData( Dictionary<string, object> dictionary, string stName, ref SSvArenaPartsMainBaseData[][] target, ref System.Text.StringBuilder stringBuilder )
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> structDictionaryListOuter = (List<object>)dictionary[stName];

			target = new SSvArenaPartsMainBaseData[structDictionaryListOuter.Count][];

			int i = 0;
			foreach ( List<object> structDictionaryListInner in structDictionaryListOuter )
			{
				target[i] = new SSvArenaPartsMainBaseData[structDictionaryListInner.Count];

				int j = 0;
				foreach ( object structDictionaryElement in structDictionaryListInner )
				{
					target[i][j] = new SSvArenaPartsMainBaseData();

					Dictionary<string, object> structDictionary = (Dictionary<string, object>)structDictionaryElement;

					ParseStruct_SSvArenaPartsMainBaseData_Core( structDictionary, ref target[i][j], ref stringBuilder );

					j++;
				}

				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Reads six ints and the name string, then three numbered prize groups made of type, id and
	/// num. Each numbered key fills the field with the same number, so prize_type2 is written only
	/// to prize_type2.
	/// </summary>
	private static void ParseStruct_SSvQuestUnitBaseData_Core( Dictionary<string, object> dictionary, ref SSvQuestUnitBaseData target, ref System.Text.StringBuilder stringBuilder )
	{
		ParseInt( dictionary, "unit_id", ref target.unit_id, ref stringBuilder );
		ParseInt( dictionary, "drama_id", ref target.drama_id, ref stringBuilder );
		ParseInt( dictionary, "story_id", ref target.story_id, ref stringBuilder );
		ParseString( dictionary, "name", ref target.name, ref stringBuilder );
		ParseInt( dictionary, "open_lv", ref target.open_lv, ref stringBuilder );
		ParseInt( dictionary, "skill_id", ref target.skill_id, ref stringBuilder );
		ParseInt( dictionary, "pickup_prize", ref target.pickup_prize, ref stringBuilder );
		ParseInt( dictionary, "prize_type1", ref target.prize_type1, ref stringBuilder );
		ParseInt( dictionary, "prize_id1", ref target.prize_id1, ref stringBuilder );
		ParseInt( dictionary, "prize_num1", ref target.prize_num1, ref stringBuilder );
		ParseInt( dictionary, "prize_type2", ref target.prize_type2, ref stringBuilder );
		ParseInt( dictionary, "prize_id2", ref target.prize_id2, ref stringBuilder );
		ParseInt( dictionary, "prize_num2", ref target.prize_num2, ref stringBuilder );
		ParseInt( dictionary, "prize_type3", ref target.prize_type3, ref stringBuilder );
		ParseInt( dictionary, "prize_id3", ref target.prize_id3, ref stringBuilder );
		ParseInt( dictionary, "prize_num3", ref target.prize_num3, ref stringBuilder );
	}

	/// <summary>
	/// Reads a single unit record under stName. The existing target is replaced only when the key
	/// is present.
	/// </summary>
	public static void ParseStruct_SSvQuestUnitBaseData( Dictionary<string, object> dictionary, string stName, ref SSvQuestUnitBaseData target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			target = new SSvQuestUnitBaseData();

			Dictionary<string, object> structDictionary = (Dictionary<string, object>)dictionary[stName];

			ParseStruct_SSvQuestUnitBaseData_Core( structDictionary, ref target, ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds an array of unit records, one per list element, keeping the list order.
	/// </summary>
	public static void ParseStructArray_SSvQuestUnitBaseData( Dictionary<string, object> dictionary, string stName, ref SSvQuestUnitBaseData[] target, ref System.Text.StringBuilder stringBuilder )
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> structDictionaryList = (List<object>)dictionary[stName];

			target = new SSvQuestUnitBaseData[structDictionaryList.Count];

			int i = 0;
			foreach ( var structDictionaryElement in structDictionaryList )
			{
				target[i] = new SSvQuestUnitBaseData();

				Dictionary<string, object> structDictionary = (Dictionary<string, object>)structDictionaryElement;

				ParseStruct_SSvQuestUnitBaseData_Core( structDictionary, ref target[i], ref stringBuilder );

				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds a jagged array of unit records. Row counts and row lengths follow the nested lists
	/// exactly, so [[x], [y, z]] gives rows of length 1 and 2.
	/// </summary>
	public static void ParseStructArrayArray_SSvQuestUnitBaseData( Dictionary<string, object> dictionary, string stName, ref SSvQuestUnitBaseData[][] target, ref System.Text.StringBuilder stringBuilder )
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> structDictionaryListOuter = (List<object>)dictionary[stName];

			target = new SSvQuestUnitBaseData[structDictionaryListOuter.Count][];

			int i = 0;
			foreach ( List<object> structDictionaryListInner in structDictionaryListOuter )
			{
				target[i] = new SSvQuestUnitBaseData[structDictionaryListInner.Count];

				int j = 0;
				foreach ( object structDictionaryElement in structDictionaryListInner )
				{
					target[i][j] = new SSvQuestUnitBaseData();

					Dictionary<string, object> structDictionary = (Dictionary<string, object>)structDictionaryElement;

					ParseStruct_SSvQuestUnitBaseData_Core( structDictionary, ref target[i][j], ref stringBuilder );

					j++;
				}

				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Reads one int key, title, into the record's only parsed field.
	/// </summary>
	private static void ParseStruct_SSvGuildRecommendTitleBaseData_Core( Dictionary<string, object> dictionary, ref SSvGuildRecommendTitleBaseData target, ref System.Text.StringBuilder stringBuilder )
	{
		ParseInt( dictionary, "title", ref target.title, ref stringBuilder );
	}

	/// <summary>
	/// Single-record wrapper for the guild title type. As with the other wrappers, a missing stName
	/// key only appends "convert error &lt;stName&gt;" and leaves target untouched.
	/// </summary>
	public static void ParseStruct_SSvGuildRecommendTitleBaseData( Dictionary<string, object> dictionary, string stName, ref SSvGuildRecommendTitleBaseData target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			target = new SSvGuildRecommendTitleBaseData();

			Dictionary<string, object> structDictionary = (Dictionary<string, object>)dictionary[stName];

			ParseStruct_SSvGuildRecommendTitleBaseData_Core( structDictionary, ref target, ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
}
