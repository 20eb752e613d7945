public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Reads the object stored under stName into a single SSvMultiBossResult. If the key is
	/// present, target is replaced with a new instance and filled by
	/// ParseStruct_SSvMultiBossResult_Core. If the key is absent, target keeps whatever the caller
	/// passed in and one "convert error" line naming the key is added to stringBuilder. A missing
	/// key does not throw, so callers can only find it by reading the builder afterwards.
	/// </summary>
	public static void ParseStruct_SSvMultiBossResult(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiBossResult target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			// A new instance is created first so the Core call fills a fresh value instead of
			// whatever target held on entry.
			target = new SSvMultiBossResult();
			// The value must be a Dictionary<string, object>. Any other non-null type makes this
			// cast throw InvalidCastException, while a null value passes on to the Core call as a
			// null dictionary.
			System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvMultiBossResult_Core(dictStruct, ref target, ref stringBuilder);
		}
		else
		{
			// The message holds only the key, not the path of the enclosing objects. The same text
			// can therefore come from different parents that use the same key name.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Turns the list stored under stName into an array with one SSvMultiBossResult per list entry,
	/// in list order. For a list of three dictionaries the array has length 3 and i runs 0, 1, 2,
	/// with the Core parser filling each slot. An empty list gives a zero-length array, not null.
	/// </summary>
	public static void ParseStructArray_SSvMultiBossResult(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiBossResult[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			// If the key is present but its value is null, listData is null and reading Count on
			// the next line throws NullReferenceException. A value that is not a List<object>
			// throws InvalidCastException here instead.
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			// target is replaced before any element is parsed. If a later cast throws, the
			// caller's variable already holds this array with only the slots before the failing
			// entry filled.
			target = new SSvMultiBossResult[listData.Count];
			// i is advanced by hand in step with foreach, so it always equals the position of data
			// in listData.
			int i = 0;
			foreach( var data in listData )
			{
				target[i] = new SSvMultiBossResult();
				System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)data;
				// target[i] is passed by ref so the Core parser fills the element stored in the
				// array itself.
				ParseStruct_SSvMultiBossResult_Core(dictStruct, ref target[i], ref stringBuilder);
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds a jagged array from a list of lists, where each inner list becomes its own row sized
	/// to that list. For [[a, b], [c]] target gets two rows: target[0] of length 2 and target[1] of
	/// length 1. An empty inner list gives a zero-length row.
	/// </summary>
	public static void ParseStructArrayArray_SSvMultiBossResult(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiBossResult[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			target = new SSvMultiBossResult[listData.Count][];
			int i = 0;
			// Declaring the loop variable as List<object> makes foreach cast each outer element.
			// An element that is not a list throws InvalidCastException at this point.
			foreach( System.Collections.Generic.List<object> data in listData )
			{
				// Each row is sized from its own inner count, so rows can differ in length.
				target[i] = new SSvMultiBossResult[data.Count];
				int j = 0;
				foreach( var subdata in data )
				{
					target[i][j] = new SSvMultiBossResult();
					System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)subdata;
					ParseStruct_SSvMultiBossResult_Core(dictStruct, ref target[i][j], ref stringBuilder);
					// j restarts at 0 for every row, while i moves on only after the whole row has
					// been filled.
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
	/// Fills an SSvMultiAssistResult from a dictionary the caller has already extracted: a string
	/// array under assist_user_list and two ints. It does no key check of its own, because the
	/// public wrappers check the enclosing key. Each field parser gets the same builder, so
	/// anything they report lands next to the wrappers' messages. The order of the calls only
	/// affects the order of lines in the builder.
	/// </summary>
	private static void ParseStruct_SSvMultiAssistResult_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvMultiAssistResult target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseStringArray(dictionary, "assist_user_list", ref target.assist_user_list, ref stringBuilder);
		ParseInt(dictionary, "assist_num", ref target.assist_num, ref stringBuilder);
		ParseInt(dictionary, "assist_point", ref target.assist_point, ref stringBuilder);
	}

	/// <summary>
	/// Single-object entry point for SSvMultiAssistResult. A present key replaces target and fills
	/// it through the Core method above. A missing key leaves target untouched and logs the key.
	/// </summary>
	public static void ParseStruct_SSvMultiAssistResult(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiAssistResult target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			target = new SSvMultiAssistResult();
			// Same cast rule as the other wrappers: a non-dictionary value throws
			// InvalidCastException, and a null value reaches the Core call as null.
			System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvMultiAssistResult_Core(dictStruct, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// List-to-array entry point for SSvMultiAssistResult. The array length equals the list count,
	/// and element order follows the list. For example, two assist entries give an array of length
	/// 2.
	/// </summary>
	public static void ParseStructArray_SSvMultiAssistResult(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiAssistResult[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			// Assigned before the loop, so an exception part-way through leaves the caller holding
			// a partly filled array.
			target = new SSvMultiAssistResult[listData.Count];
			int i = 0;
			foreach( var data in listData )
			{
				target[i] = new SSvMultiAssistResult();
				// Every list entry must itself be a dictionary; any other non-null entry makes
				// this cast throw and stops the loop.
				System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)data;
				ParseStruct_SSvMultiAssistResult_Core(dictStruct, ref target[i], ref stringBuilder);
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged-array entry point for SSvMultiAssistResult. The outer length comes from the outer
	/// list and each row's length from its own inner list.
	/// </summary>
	public static void ParseStructArrayArray_SSvMultiAssistResult(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiAssistResult[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			target = new SSvMultiAssistResult[listData.Count][];
			int i = 0;
			// The implicit cast in this foreach requires every outer element to be a List<object>.
			foreach( System.Collections.Generic.List<object> data in listData )
			{
				// The row is allocated before its elements are parsed, so a failure inside the row
				// leaves its later slots unfilled.
				target[i] = new SSvMultiAssistResult[data.Count];
				int j = 0;
				foreach( var subdata in data )
				{
					target[i][j] = new SSvMultiAssistResult();
					System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)subdata;
					ParseStruct_SSvMultiAssistResult_Core(dictStruct, ref target[i][j], ref stringBuilder);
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
	/// Fills an SSvMultiTicker from two keys: seq as an int and text as a string.
	/// </summary>
	private static void ParseStruct_SSvMultiTicker_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvMultiTicker target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "seq", ref target.seq, ref stringBuilder);
		ParseString(dictionary, "text", ref target.text, ref stringBuilder);
	}

	/// <summary>
	/// Single-object entry point for SSvMultiTicker. When stName is absent, target keeps its
	/// incoming value and the builder gets one error line.
	/// </summary>
	public static void ParseStruct_SSvMultiTicker(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiTicker target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			target = new SSvMultiTicker();
			System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvMultiTicker_Core(dictStruct, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// List-to-array entry point for SSvMultiTicker. Each list entry is cast to a dictionary and
	/// parsed in place, with entries kept in the same order as the list.
	/// </summary>
	public static void ParseStructArray_SSvMultiTicker(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiTicker[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			// Sized from the list before parsing starts, so the array never grows and i can never
			// pass its end.
			target = new SSvMultiTicker[listData.Count];
			int i = 0;
			foreach( var data in listData )
			{
				target[i] = new SSvMultiTicker();
				System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)data;
				ParseStruct_SSvMultiTicker_Core(dictStruct, ref target[i], ref stringBuilder);
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged-array entry point for SSvMultiTicker. Each inner list becomes a row of its own
	/// length.
	/// </summary>
	public static void ParseStructArrayArray_SSvMultiTicker(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiTicker[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			target = new SSvMultiTicker[listData.Count][];
			int i = 0;
			foreach( System.Collections.Generic.List<object> data in listData )
			{
				// Row length is taken from data.Count, so a row built from an empty inner list has
				// zero length.
				target[i] = new SSvMultiTicker[data.Count];
				int j = 0;
				foreach( var subdata in data )
				{
					target[i][j] = new SSvMultiTicker();
					System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)subdata;
					ParseStruct_SSvMultiTicker_Core(dictStruct, ref target[i][j], ref stringBuilder);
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
	/// Fills an SSvMultiSeniki from eleven keys. id and g_time are read with ParseLong, g_name with
	/// ParseString, and the other eight with ParseInt. Each call handles its own key, so the order
	/// only affects the order of any lines they add to the builder.
	/// </summary>
	private static void ParseStruct_SSvMultiSeniki_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvMultiSeniki target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "u_num", ref target.u_num, ref stringBuilder);
		ParseInt(dictionary, "m_num", ref target.m_num, ref stringBuilder);
		ParseInt(dictionary, "g_num", ref target.g_num, ref stringBuilder);
		ParseInt(dictionary, "f_num", ref target.f_num, ref stringBuilder);
		ParseInt(dictionary, "pt", ref target.pt, ref stringBuilder);
		ParseInt(dictionary, "boss", ref target.boss, ref stringBuilder);
		ParseInt(dictionary, "is_warn", ref target.is_warn, ref stringBuilder);
		ParseString(dictionary, "g_name", ref target.g_name, ref stringBuilder);
		// g_time is read with ParseLong like id, unlike the neighbouring counters, which use
		// ParseInt.
		ParseLong(dictionary, "g_time", ref target.g_time, ref stringBuilder);
		ParseInt(dictionary, "r_cnt", ref target.r_cnt, ref stringBuilder);
	}

	/// <summary>
	/// Single-object entry point for SSvMultiSeniki. A present key gives a fresh instance filled by
	/// the Core method above. A missing key logs the key and leaves target unchanged.
	/// </summary>
	public static void ParseStruct_SSvMultiSeniki(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiSeniki target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			target = new SSvMultiSeniki();
			System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvMultiSeniki_Core(dictStruct, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// List-to-array entry point for SSvMultiSeniki. The result has exactly listData.Count
	/// elements, and an empty list gives an empty array.
	/// </summary>
	public static void ParseStructArray_SSvMultiSeniki(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiSeniki[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			target = new SSvMultiSeniki[listData.Count];
			int i = 0;
			foreach( var data in listData )
			{
				target[i] = new SSvMultiSeniki();
				System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)data;
				// Passing the element by ref lets the Core call write straight into the array
				// slot.
				ParseStruct_SSvMultiSeniki_Core(dictStruct, ref target[i], ref stringBuilder);
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged-array entry point for SSvMultiSeniki. Rows keep the lengths of their inner lists.
	/// </summary>
	public static void ParseStructArrayArray_SSvMultiSeniki(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiSeniki[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			target = new SSvMultiSeniki[listData.Count][];
			int i = 0;
			// Outer elements that are not List<object> make this foreach cast throw.
			foreach( System.Collections.Generic.List<object> data in listData )
			{
				target[i] = new SSvMultiSeniki[data.Count];
				int j = 0;
				foreach( var subdata in data )
				{
					target[i][j] = new SSvMultiSeniki();
					System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)subdata;
					ParseStruct_SSvMultiSeniki_Core(dictStruct, ref target[i][j], ref stringBuilder);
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
	/// Fills an SSvMultiCaptain from six keys. uid is read with ParseLong, and id, lv, mp, move and
	/// search with ParseInt.
	/// </summary>
	private static void ParseStruct_SSvMultiCaptain_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvMultiCaptain target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "uid", ref target.uid, ref stringBuilder);
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "lv", ref target.lv, ref stringBuilder);
		ParseInt(dictionary, "mp", ref target.mp, ref stringBuilder);
		ParseInt(dictionary, "move", ref target.move, ref stringBuilder);
		ParseInt(dictionary, "search", ref target.search, ref stringBuilder);
	}

	/// <summary>
	/// Single-object entry point for SSvMultiCaptain. It follows the same present-or-log rule as
	/// the other wrappers.
	/// </summary>
	public static void ParseStruct_SSvMultiCaptain(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiCaptain target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			target = new SSvMultiCaptain();
			System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvMultiCaptain_Core(dictStruct, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// List-to-array entry point for SSvMultiCaptain. Each entry is parsed in list order into a new
	/// instance.
	/// </summary>
	public static void ParseStructArray_SSvMultiCaptain(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiCaptain[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			target = new SSvMultiCaptain[listData.Count];
			int i = 0;
			foreach( var data in listData )
			{
				target[i] = new SSvMultiCaptain();
				System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)data;
				ParseStruct_SSvMultiCaptain_Core(dictStruct, ref target[i], ref stringBuilder);
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged-array entry point for SSvMultiCaptain. For [[x], [y, z]] it builds rows of length 1
	/// and 2.
	/// </summary>
	public static void ParseStructArrayArray_SSvMultiCaptain(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiCaptain[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			target = new SSvMultiCaptain[listData.Count][];
			int i = 0;
			foreach( System.Collections.Generic.List<object> data in listData )
			{
				target[i] = new SSvMultiCaptain[data.Count];
				int j = 0;
				foreach( var subdata in data )
				{
					target[i][j] = new SSvMultiCaptain();
					System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)subdata;
					ParseStruct_SSvMultiCaptain_Core(dictStruct, ref target[i][j], ref stringBuilder);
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
	/// Fills an SSvMultiSimplePartyUnit from ten keys. uid is read with ParseLong; posi, limit and
	/// bonus with ParseByte; and bid, lv, p_chip_bid, skl_omega, skl_xomega and pc_personalize_id
	/// with ParseInt.
	/// </summary>
	private static void ParseStruct_SSvMultiSimplePartyUnit_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvMultiSimplePartyUnit target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "uid", ref target.uid, ref stringBuilder);
		ParseInt(dictionary, "bid", ref target.bid, ref stringBuilder);
		ParseInt(dictionary, "lv", ref target.lv, ref stringBuilder);
		// posi, limit and bonus go through ParseByte rather than ParseInt.
		ParseByte(dictionary, "posi", ref target.posi, ref stringBuilder);
		ParseByte(dictionary, "limit", ref target.limit, ref stringBuilder);
		ParseInt(dictionary, "p_chip_bid", ref target.p_chip_bid, ref stringBuilder);
		ParseByte(dictionary, "bonus", ref target.bonus, ref stringBuilder);
		ParseInt(dictionary, "skl_omega", ref target.skl_omega, ref stringBuilder);
		ParseInt(dictionary, "skl_xomega", ref target.skl_xomega, ref stringBuilder);
		ParseInt(dictionary, "pc_personalize_id", ref target.pc_personalize_id, ref stringBuilder);
	}

	/// <summary>
	/// Single-object entry point for SSvMultiSimplePartyUnit. A missing key logs the key and leaves
	/// target unchanged.
	/// </summary>
	public static void ParseStruct_SSvMultiSimplePartyUnit(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiSimplePartyUnit target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			target = new SSvMultiSimplePartyUnit();
			System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvMultiSimplePartyUnit_Core(dictStruct, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// List-to-array entry point for SSvMultiSimplePartyUnit. ParseStruct_SSvMultiSimpleParty_Core
	/// also uses it to read each party's unit list.
	/// </summary>
	public static void ParseStructArray_SSvMultiSimplePartyUnit(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiSimplePartyUnit[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			target = new SSvMultiSimplePartyUnit[listData.Count];
			int i = 0;
			foreach( var data in listData )
			{
				target[i] = new SSvMultiSimplePartyUnit();
				System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)data;
				// Each slot is filled by the Core parser through a ref to the array element.
				ParseStruct_SSvMultiSimplePartyUnit_Core(dictStruct, ref target[i], ref stringBuilder);
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged-array entry point for SSvMultiSimplePartyUnit. Each inner list becomes a separate
	/// row.
	/// </summary>
	public static void ParseStructArrayArray_SSvMultiSimplePartyUnit(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiSimplePartyUnit[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			target = new SSvMultiSimplePartyUnit[listData.Count][];
			int i = 0;
			foreach( System.Collections.Generic.List<object> data in listData )
			{
				target[i] = new SSvMultiSimplePartyUnit[data.Count];
				int j = 0;
				foreach( var subdata in data )
				{
					target[i][j] = new SSvMultiSimplePartyUnit();
					System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)subdata;
					ParseStruct_SSvMultiSimplePartyUnit_Core(dictStruct, ref target[i][j], ref stringBuilder);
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
	/// Fills an SSvMultiSimpleParty from user_id and pt_no as ints, leader as a long, and unit as
	/// an array. The array is read through ParseStructArray_SSvMultiSimplePartyUnit above, so
	/// parsing nests one level deep.
	/// </summary>
	private static void ParseStruct_SSvMultiSimpleParty_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvMultiSimpleParty target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseInt(dictionary, "pt_no", ref target.pt_no, ref stringBuilder);
		ParseLong(dictionary, "leader", ref target.leader, ref stringBuilder);
		// A missing unit key does not stop this method. target.unit keeps the value it had on the
		// instance the wrapper just created, and "convert error unit" is appended to the shared
		// builder.
		ParseStructArray_SSvMultiSimplePartyUnit(dictionary, "unit", ref target.unit, ref stringBuilder);
	}

	/// <summary>
	/// Single-object entry point for SSvMultiSimpleParty. The nested unit array is parsed inside
	/// the Core call, so one call here can add several lines to the builder.
	/// </summary>
	public static void ParseStruct_SSvMultiSimpleParty(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiSimpleParty target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			target = new SSvMultiSimpleParty();
			System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvMultiSimpleParty_Core(dictStruct, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// List-to-array entry point for SSvMultiSimpleParty. Every party entry runs the full Core
	/// parse, including its own unit array.
	/// </summary>
	public static void ParseStructArray_SSvMultiSimpleParty(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiSimpleParty[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			target = new SSvMultiSimpleParty[listData.Count];
			int i = 0;
			foreach( var data in listData )
			{
				target[i] = new SSvMultiSimpleParty();
				System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)data;
				// Any messages from the nested unit parse are added to the same builder, so
				// messages from every party appear together.
				ParseStruct_SSvMultiSimpleParty_Core(dictStruct, ref target[i], ref stringBuilder);
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged-array entry point for SSvMultiSimpleParty. Each row is an inner list of parties, and
	/// each party holds its own unit array.
	/// </summary>
	public static void ParseStructArrayArray_SSvMultiSimpleParty(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiSimpleParty[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			target = new SSvMultiSimpleParty[listData.Count][];
			int i = 0;
			foreach( System.Collections.Generic.List<object> data in listData )
			{
				target[i] = new SSvMultiSimpleParty[data.Count];
				int j = 0;
				foreach( var subdata in data )
				{
					target[i][j] = new SSvMultiSimpleParty();
					System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)subdata;
					ParseStruct_SSvMultiSimpleParty_Core(dictStruct, ref target[i][j], ref stringBuilder);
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
	/// Fills an SSvMultiBattleParty from type and pt_no as ints and leader as a long. unit is an
	/// array read with ParseStructArray_SSvUnit, gunit is a single object read with
	/// ParseStruct_SSvUnit, and captain is read with ParseStruct_SSvCaptain rather than the
	/// SSvMultiCaptain parser in this file. All of these share the caller's builder.
	/// </summary>
	private static void ParseStruct_SSvMultiBattleParty_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvMultiBattleParty target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ParseInt(dictionary, "pt_no", ref target.pt_no, ref stringBuilder);
		ParseLong(dictionary, "leader", ref target.leader, ref stringBuilder);
		ParseStructArray_SSvUnit(dictionary, "unit", ref target.unit, ref stringBuilder);
		// gunit is a single object, whereas unit on the line above is an array, so the two keys
		// must hold a dictionary and a list respectively.
		ParseStruct_SSvUnit(dictionary, "gunit", ref target.gunit, ref stringBuilder);
		ParseStruct_SSvCaptain(dictionary, "captain", ref target.captain, ref stringBuilder);
	}

	/// <summary>
	/// Single-object entry point for SSvMultiBattleParty. A present key replaces target before its
	/// unit, gunit and captain members are parsed.
	/// </summary>
	public static void ParseStruct_SSvMultiBattleParty(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiBattleParty target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			target = new SSvMultiBattleParty();
			System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvMultiBattleParty_Core(dictStruct, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// List-to-array entry point for SSvMultiBattleParty. The result has one element per party
	/// dictionary in the list.
	/// </summary>
	public static void ParseStructArray_SSvMultiBattleParty(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiBattleParty[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			target = new SSvMultiBattleParty[listData.Count];
			int i = 0;
			foreach( var data in listData )
			{
				target[i] = new SSvMultiBattleParty();
				System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)data;
				ParseStruct_SSvMultiBattleParty_Core(dictStruct, ref target[i], ref stringBuilder);
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged-array entry point for SSvMultiBattleParty. The outer list holds lists of party
	/// dictionaries.
	/// </summary>
	public static void ParseStructArrayArray_SSvMultiBattleParty(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiBattleParty[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			target = new SSvMultiBattleParty[listData.Count][];
			int i = 0;
			foreach( System.Collections.Generic.List<object> data in listData )
			{
				target[i] = new SSvMultiBattleParty[data.Count];
				int j = 0;
				foreach( var subdata in data )
				{
					target[i][j] = new SSvMultiBattleParty();
					System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)subdata;
					ParseStruct_SSvMultiBattleParty_Core(dictStruct, ref target[i][j], ref stringBuilder);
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
	/// Fills an SSvMultiBattleRaidBoss from three int keys: raid_boss_id, atk_skill_id and
	/// atk_skill_lv.
	/// </summary>
	private static void ParseStruct_SSvMultiBattleRaidBoss_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvMultiBattleRaidBoss target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "raid_boss_id", ref target.raid_boss_id, ref stringBuilder);
		ParseInt(dictionary, "atk_skill_id", ref target.atk_skill_id, ref stringBuilder);
		ParseInt(dictionary, "atk_skill_lv", ref target.atk_skill_lv, ref stringBuilder);
	}

	/// <summary>
	/// Single-object entry point for SSvMultiBattleRaidBoss. It logs the key when absent and
	/// otherwise parses into a new instance.
	/// </summary>
	public static void ParseStruct_SSvMultiBattleRaidBoss(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiBattleRaidBoss target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			target = new SSvMultiBattleRaidBoss();
			System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvMultiBattleRaidBoss_Core(dictStruct, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// List-to-array entry point for SSvMultiBattleRaidBoss.
	/// ParseStruct_SSvMultiBattleEnemyTeam_Core uses it to read raid_boss_list.
	/// </summary>
	public static void ParseStructArray_SSvMultiBattleRaidBoss(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiBattleRaidBoss[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			target = new SSvMultiBattleRaidBoss[listData.Count];
			int i = 0;
			foreach( var data in listData )
			{
				target[i] = new SSvMultiBattleRaidBoss();
				System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)data;
				ParseStruct_SSvMultiBattleRaidBoss_Core(dictStruct, ref target[i], ref stringBuilder);
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged-array entry point for SSvMultiBattleRaidBoss. Rows follow the lengths of the inner
	/// lists.
	/// </summary>
	public static void ParseStructArrayArray_SSvMultiBattleRaidBoss(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiBattleRaidBoss[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			target = new SSvMultiBattleRaidBoss[listData.Count][];
			int i = 0;
			foreach( System.Collections.Generic.List<object> data in listData )
			{
				target[i] = new SSvMultiBattleRaidBoss[data.Count];
				int j = 0;
				foreach( var subdata in data )
				{
					target[i][j] = new SSvMultiBattleRaidBoss();
					System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)subdata;
					ParseStruct_SSvMultiBattleRaidBoss_Core(dictStruct, ref target[i][j], ref stringBuilder);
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
	/// Fills an SSvMultiBattleEnemyTeam from seventeen keys. It reads wave and win settings as
	/// ints, a flat int list, a nested raid boss array, the same unit, gunit and captain shapes as
	/// the battle party, a team name, an image id, and two bgm strings with their condition ints.
	/// Each call is independent, so a missing key only affects its own field plus one builder line,
	/// if the helper adds one.
	/// </summary>
	private static void ParseStruct_SSvMultiBattleEnemyTeam_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvMultiBattleEnemyTeam target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "wave_id", ref target.wave_id, ref stringBuilder);
		ParseInt(dictionary, "wave_cnt", ref target.wave_cnt, ref stringBuilder);
		ParseInt(dictionary, "wave_max", ref target.wave_max, ref stringBuilder);
		ParseInt(dictionary, "win_cond", ref target.win_cond, ref stringBuilder);
		// boss_list is read as a plain int array, while raid_boss_list on the next line holds
		// dictionaries that are parsed into objects.
		ParseIntArray(dictionary, "boss_list", ref target.boss_list, ref stringBuilder);
		// Each raid_boss_list entry must be a dictionary; a missing key logs "convert error
		// raid_boss_list" and leaves that field as the new instance had it.
		ParseStructArray_SSvMultiBattleRaidBoss(dictionary, "raid_boss_list", ref target.raid_boss_list, ref stringBuilder);
		// Here leader is read with ParseInt, whereas the party parsers above read their leader key
		// with ParseLong.
		ParseInt(dictionary, "leader", ref target.leader, ref stringBuilder);
		ParseInt(dictionary, "posi", ref target.posi, ref stringBuilder);
		// The unit list here is under unit_list rather than the unit key used by the battle party,
		// but it goes through the same SSvUnit array parser.
		ParseStructArray_SSvUnit(dictionary, "unit_list", ref target.unit_list, ref stringBuilder);
		ParseStruct_SSvUnit(dictionary, "gunit", ref target.gunit, ref stringBuilder);
		ParseStruct_SSvCaptain(dictionary, "captain", ref target.captain, ref stringBuilder);
		ParseString(dictionary, "team_name", ref target.team_name, ref stringBuilder);
		ParseInt(dictionary, "img", ref target.img, ref stringBuilder);
		ParseString(dictionary, "bgm1", ref target.bgm1, ref stringBuilder);
		ParseString(dictionary, "bgm2", ref target.bgm2, ref stringBuilder);
		// bgm2_cond_type and bgm2_cond_val are read as separate ints right after bgm2, and nothing
		// here checks them against each other.
		ParseInt(dictionary, "bgm2_cond_type", ref target.bgm2_cond_type, ref stringBuilder);
		ParseInt(dictionary, "bgm2_cond_val", ref target.bgm2_cond_val, ref stringBuilder);
	}

	/// <summary>
	/// Single-object entry point for SSvMultiBattleEnemyTeam. A present key gives a fresh instance
	/// whose nested raid bosses, units and captain are all parsed inside the Core call.
	/// </summary>
	public static void ParseStruct_SSvMultiBattleEnemyTeam(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiBattleEnemyTeam target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			target = new SSvMultiBattleEnemyTeam();
			System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvMultiBattleEnemyTeam_Core(dictStruct, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// List-to-array entry point for SSvMultiBattleEnemyTeam. Each team dictionary in the list
	/// becomes one array element, in list order, and an empty list gives an empty array.
	/// </summary>
	public static void ParseStructArray_SSvMultiBattleEnemyTeam(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiBattleEnemyTeam[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey(stName) )
		{
			System.Collections.Generic.List<object> listData = (System.Collections.Generic.List<object>) dictionary[stName];
			// Assigned before parsing, so if a team entry fails its cast, the caller keeps an
			// array filled only up to the previous team.
			target = new SSvMultiBattleEnemyTeam[listData.Count];
			int i = 0;
			foreach( var data in listData )
			{
				target[i] = new SSvMultiBattleEnemyTeam();
				System.Collections.Generic.Dictionary<string, object> dictStruct = (System.Collections.Generic.Dictionary<string, object>)data;
				// Each team's full Core parse, including its nested arrays, finishes before the
				// next list entry is read.
				ParseStruct_SSvMultiBattleEnemyTeam_Core(dictStruct, ref target[i], ref stringBuilder);
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
}
