public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Copies one decoded record into target, one key per helper call, in the order written here.
	/// All the calls share the same stringBuilder, so any messages they add pile up after those
	/// from earlier records in the same parse. This method checks nothing itself and returns
	/// nothing. Results come back only through target and the builder, and the helpers decide what
	/// happens to a key that is absent or of another type.
	/// </summary>
	static void ParseStruct_SSvSkillFinisherArenaBaseData_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvSkillFinisherArenaBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		// id and the numeric codes go through ParseInt, and name goes through ParseString. A
		// field's C# type must match the helper's ref parameter exactly, so changing a field's
		// type also means switching the helper called for it.
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
				
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
				
		ParseInt(dictionary, "cost", ref target.cost, ref stringBuilder);
				
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
				
		// "range" is read as a string even though the keys around it are read as numbers.
		ParseString(dictionary, "range", ref target.range, ref stringBuilder);
				
		ParseInt(dictionary, "color", ref target.color, ref stringBuilder);
				
		ParseInt(dictionary, "attr", ref target.attr, ref stringBuilder);
				
		// ip, tr and hk are read here and in the finisher captain arena record, but not in the
		// finisher captain record.
		ParseInt(dictionary, "ip", ref target.ip, ref stringBuilder);
				
		ParseInt(dictionary, "tr", ref target.tr, ref stringBuilder);
				
		ParseInt(dictionary, "hk", ref target.hk, ref stringBuilder);
				
		// The ba_ and bl_ pairs are read as float. This record and the finisher captain record
		// read all four, while the finisher captain arena record reads only the ba_ pair.
		ParseFloat(dictionary, "ba_d", ref target.ba_d, ref stringBuilder);
				
		ParseFloat(dictionary, "ba_a", ref target.ba_a, ref stringBuilder);
				
		ParseFloat(dictionary, "bl_d", ref target.bl_d, ref stringBuilder);
				
		ParseFloat(dictionary, "bl_a", ref target.bl_a, ref stringBuilder);
				
		// Nine numbered groups follow, p1 to p9. Each has an int key ending in t and two float
		// keys ending in v and u. Adding a group takes three calls here and three fields of
		// matching type on the record.
		ParseInt(dictionary, "p1t", ref target.p1t, ref stringBuilder);
				
		ParseFloat(dictionary, "p1v", ref target.p1v, ref stringBuilder);
				
		ParseFloat(dictionary, "p1u", ref target.p1u, ref stringBuilder);
				
		ParseInt(dictionary, "p2t", ref target.p2t, ref stringBuilder);
				
		ParseFloat(dictionary, "p2v", ref target.p2v, ref stringBuilder);
				
		ParseFloat(dictionary, "p2u", ref target.p2u, ref stringBuilder);
				
		ParseInt(dictionary, "p3t", ref target.p3t, ref stringBuilder);
				
		ParseFloat(dictionary, "p3v", ref target.p3v, ref stringBuilder);
				
		ParseFloat(dictionary, "p3u", ref target.p3u, ref stringBuilder);
				
		ParseInt(dictionary, "p4t", ref target.p4t, ref stringBuilder);
				
		ParseFloat(dictionary, "p4v", ref target.p4v, ref stringBuilder);
				
		ParseFloat(dictionary, "p4u", ref target.p4u, ref stringBuilder);
				
		ParseInt(dictionary, "p5t", ref target.p5t, ref stringBuilder);
				
		ParseFloat(dictionary, "p5v", ref target.p5v, ref stringBuilder);
				
		ParseFloat(dictionary, "p5u", ref target.p5u, ref stringBuilder);
				
		ParseInt(dictionary, "p6t", ref target.p6t, ref stringBuilder);
				
		ParseFloat(dictionary, "p6v", ref target.p6v, ref stringBuilder);
				
		ParseFloat(dictionary, "p6u", ref target.p6u, ref stringBuilder);
				
		ParseInt(dictionary, "p7t", ref target.p7t, ref stringBuilder);
				
		ParseFloat(dictionary, "p7v", ref target.p7v, ref stringBuilder);
				
		ParseFloat(dictionary, "p7u", ref target.p7u, ref stringBuilder);
				
		ParseInt(dictionary, "p8t", ref target.p8t, ref stringBuilder);
				
		ParseFloat(dictionary, "p8v", ref target.p8v, ref stringBuilder);
				
		ParseFloat(dictionary, "p8u", ref target.p8u, ref stringBuilder);
				
		ParseInt(dictionary, "p9t", ref target.p9t, ref stringBuilder);
				
		ParseFloat(dictionary, "p9v", ref target.p9v, ref stringBuilder);
				
		ParseFloat(dictionary, "p9u", ref target.p9u, ref stringBuilder);
				
		// image, effect and omega_movie are read only for this record type among those in this
		// class.
		ParseString(dictionary, "image", ref target.image, ref stringBuilder);
				
		// effect is the only key read through ParseByte, so its field is byte-typed. How a larger
		// number is narrowed to a byte is up to ParseByte.
		ParseByte(dictionary, "effect", ref target.effect, ref stringBuilder);
				
		ParseString(dictionary, "detail", ref target.detail, ref stringBuilder);
				
		ParseString(dictionary, "omega_movie", ref target.omega_movie, ref stringBuilder);
				
		// arr_m_no is read as a string here, as it is in both finisher captain records.
		ParseString(dictionary, "arr_m_no", ref target.arr_m_no, ref stringBuilder);
	}
	/// <summary>
	/// Looks up stName in the outer dictionary and parses its value as one record. If the key is
	/// absent, target is left as it was passed in and "convert error " plus the key is appended.
	/// The builder is therefore the only sign that the record was not parsed.
	/// </summary>
	public static void ParseStruct_SSvSkillFinisherArenaBaseData(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSkillFinisherArenaBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// Target gets a fresh default instance before any key is read. Any field the core call
			// does not write keeps its default instead of a value from an earlier parse.
			target = new SSvSkillFinisherArenaBaseData();

			// The value must be a Dictionary<string, object>. Any other object type throws
			// InvalidCastException here, after target has already been reset.
			System.Collections.Generic.Dictionary<string, object> dic = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvSkillFinisherArenaBaseData_Core(dic, ref target, ref stringBuilder);
		}
		else stringBuilder.AppendLine("convert error " + stName);
	}
	/// <summary>
	/// Reads stName as a list and builds one record per element, in list order. A missing key
	/// leaves target untouched and appends the convert error line, as the single-record form does.
	/// </summary>
	public static void ParseStructArray_SSvSkillFinisherArenaBaseData(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSkillFinisherArenaBaseData[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// The value must be a List<object>. An array or another list type throws
			// InvalidCastException before target is touched.
			System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary[stName];
			// The array is sized from Count before the loop. A list of 3 gives a 3-slot array
			// filled at indexes 0, 1 and 2. An empty list gives a zero-length array, not null.
			target = new SSvSkillFinisherArenaBaseData[list.Count];

			// foreach gives no position, so index is advanced by hand in step with it and always
			// equals the number of elements already done.
			int index = 0;
			foreach (object d in list)
			{
				// Each slot gets its own fresh instance before the core call writes into it, so
				// fields with no key keep defaults.
				target[index] = new SSvSkillFinisherArenaBaseData();

				// An element that is not a dictionary throws here mid-loop. Target is then already
				// the new array, with the slots from this one on left unparsed.
				System.Collections.Generic.Dictionary<string, object> o = (System.Collections.Generic.Dictionary<string, object>)d;
				// Passing target[index] by ref lets the core method write straight into the array
				// slot rather than into a copy.
				ParseStruct_SSvSkillFinisherArenaBaseData_Core(o, ref target[index], ref stringBuilder);

				++index;
			}
		}
		else stringBuilder.AppendLine("convert error " + stName);
	}
	/// <summary>
	/// Builds a jagged array from a list of lists, keeping each row's own length. For example, [[a,
	/// b], [c]] gives target[0] of length 2 and target[1] of length 1, and an empty row gives a
	/// zero-length inner array. A missing key leaves target unchanged and logs the convert error
	/// line.
	/// </summary>
	public static void ParseStructArrayArray_SSvSkillFinisherArenaBaseData(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSkillFinisherArenaBaseData[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			System.Collections.Generic.List<object> rootList = (System.Collections.Generic.List<object>)dictionary[stName];
			// Only the outer dimension is allocated here; each inner array is created as its row
			// is reached.
			target = new SSvSkillFinisherArenaBaseData[rootList.Count][];

			int rootIndex = 0;
			// Declaring the loop variable as List<object> makes foreach cast every row. A row of
			// any other type throws InvalidCastException when it is reached, leaving later rows
			// null.
			foreach (System.Collections.Generic.List<object> row in rootList)
			{
				// Each inner array is sized from its own row's Count.
				target[rootIndex] = new SSvSkillFinisherArenaBaseData[row.Count];

				// childIndex restarts at 0 for every row, while rootIndex counts rows across the
				// whole outer list.
				int childIndex = 0;
				foreach (object d in row)
				{
					target[rootIndex][childIndex] = new SSvSkillFinisherArenaBaseData();

					// Each element of a row must be a Dictionary<string, object>, just as in the
					// flat array form.
					System.Collections.Generic.Dictionary<string, object> o = (System.Collections.Generic.Dictionary<string, object>)d;
					ParseStruct_SSvSkillFinisherArenaBaseData_Core(o, ref target[rootIndex][childIndex], ref stringBuilder);

					++childIndex;
				}

				// rootIndex moves on only after the whole row is filled, so it always points at
				// the row being built.
				++rootIndex;
			}
		}
		else stringBuilder.AppendLine("convert error " + stName);
	}
	/// <summary>
	/// Fills a shorter record with the same key-by-key pattern: id and name, one condition pair and
	/// five prm pairs, then detail. Each pair is an int key ending in _type and a float key ending
	/// in _val.
	/// </summary>
	static void ParseStruct_SSvSkillCaptainBaseData_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvSkillCaptainBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
				
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
				
		// Only one condition pair, cond1, is read for this type.
		ParseInt(dictionary, "cond1_type", ref target.cond1_type, ref stringBuilder);
				
		ParseFloat(dictionary, "cond1_val", ref target.cond1_val, ref stringBuilder);
				
		// prm1 to prm5 follow in numeric order. Adding a sixth pair takes two calls here and two
		// matching fields on the record.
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
				
		// detail is the last key read for every record type in this class except the finisher
		// arena record, which reads omega_movie and arr_m_no after it.
		ParseString(dictionary, "detail", ref target.detail, ref stringBuilder);
	}
	/// <summary>
	/// Single-record form for the captain record. On a hit it resets target and parses the nested
	/// dictionary; on a miss it leaves target as it was and appends "convert error " plus the key.
	/// </summary>
	public static void ParseStruct_SSvSkillCaptainBaseData(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSkillCaptainBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvSkillCaptainBaseData();

			// A non-dictionary value throws InvalidCastException here, after target has been
			// reset.
			System.Collections.Generic.Dictionary<string, object> dic = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvSkillCaptainBaseData_Core(dic, ref target, ref stringBuilder);
		}
		else stringBuilder.AppendLine("convert error " + stName);
	}
	/// <summary>
	/// Flat array form for the captain record. Element count, order and cast rules are the same as
	/// in the finisher arena array form.
	/// </summary>
	public static void ParseStructArray_SSvSkillCaptainBaseData(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSkillCaptainBaseData[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary[stName];
			// An empty list yields a zero-length array.
			target = new SSvSkillCaptainBaseData[list.Count];

			int index = 0;
			foreach (object d in list)
			{
				target[index] = new SSvSkillCaptainBaseData();

				System.Collections.Generic.Dictionary<string, object> o = (System.Collections.Generic.Dictionary<string, object>)d;
				ParseStruct_SSvSkillCaptainBaseData_Core(o, ref target[index], ref stringBuilder);

				++index;
			}
		}
		else stringBuilder.AppendLine("convert error " + stName);
	}
	/// <summary>
	/// Jagged form for the captain record. Each row is cast to List&lt;object&gt; and keeps its own
	/// length.
	/// </summary>
	public static void ParseStructArrayArray_SSvSkillCaptainBaseData(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSkillCaptainBaseData[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			System.Collections.Generic.List<object> rootList = (System.Collections.Generic.List<object>)dictionary[stName];
			target = new SSvSkillCaptainBaseData[rootList.Count][];

			int rootIndex = 0;
			// A row that is not a List<object> throws here.
			foreach (System.Collections.Generic.List<object> row in rootList)
			{
				target[rootIndex] = new SSvSkillCaptainBaseData[row.Count];

				int childIndex = 0;
				foreach (object d in row)
				{
					target[rootIndex][childIndex] = new SSvSkillCaptainBaseData();

					System.Collections.Generic.Dictionary<string, object> o = (System.Collections.Generic.Dictionary<string, object>)d;
					ParseStruct_SSvSkillCaptainBaseData_Core(o, ref target[rootIndex][childIndex], ref stringBuilder);

					++childIndex;
				}

				++rootIndex;
			}
		}
		else stringBuilder.AppendLine("convert error " + stName);
	}
	/// <summary>
	/// Reads the same keys as the captain record in the same order. It adds skill_id right after id
	/// and formation right after name.
	/// </summary>
	static void ParseStruct_SSvSkillCaptainArenaBaseData_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvSkillCaptainArenaBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
				
		// skill_id and formation are read only for this record type.
		ParseInt(dictionary, "skill_id", ref target.skill_id, ref stringBuilder);
				
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
				
		ParseInt(dictionary, "formation", ref target.formation, ref stringBuilder);
				
		ParseInt(dictionary, "cond1_type", ref target.cond1_type, ref stringBuilder);
				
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
				
		ParseString(dictionary, "detail", ref target.detail, ref stringBuilder);
	}
	/// <summary>
	/// Single-record form for the arena captain record, with the same reset-then-parse behaviour
	/// and the same convert error line on a missing key.
	/// </summary>
	public static void ParseStruct_SSvSkillCaptainArenaBaseData(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSkillCaptainArenaBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvSkillCaptainArenaBaseData();

			System.Collections.Generic.Dictionary<string, object> dic = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvSkillCaptainArenaBaseData_Core(dic, ref target, ref stringBuilder);
		}
		else stringBuilder.AppendLine("convert error " + stName);
	}
	/// <summary>
	/// Flat array form for the arena captain record. One slot is created per list element, and a
	/// non-dictionary element throws partway through.
	/// </summary>
	public static void ParseStructArray_SSvSkillCaptainArenaBaseData(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSkillCaptainArenaBaseData[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary[stName];
			target = new SSvSkillCaptainArenaBaseData[list.Count];

			int index = 0;
			foreach (object d in list)
			{
				target[index] = new SSvSkillCaptainArenaBaseData();

				System.Collections.Generic.Dictionary<string, object> o = (System.Collections.Generic.Dictionary<string, object>)d;
				ParseStruct_SSvSkillCaptainArenaBaseData_Core(o, ref target[index], ref stringBuilder);

				++index;
			}
		}
		else stringBuilder.AppendLine("convert error " + stName);
	}
	/// <summary>
	/// Jagged form for the arena captain record. The outer array is sized from the outer list and
	/// each inner array from its own row.
	/// </summary>
	public static void ParseStructArrayArray_SSvSkillCaptainArenaBaseData(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSkillCaptainArenaBaseData[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			System.Collections.Generic.List<object> rootList = (System.Collections.Generic.List<object>)dictionary[stName];
			target = new SSvSkillCaptainArenaBaseData[rootList.Count][];

			int rootIndex = 0;
			foreach (System.Collections.Generic.List<object> row in rootList)
			{
				target[rootIndex] = new SSvSkillCaptainArenaBaseData[row.Count];

				int childIndex = 0;
				foreach (object d in row)
				{
					target[rootIndex][childIndex] = new SSvSkillCaptainArenaBaseData();

					System.Collections.Generic.Dictionary<string, object> o = (System.Collections.Generic.Dictionary<string, object>)d;
					ParseStruct_SSvSkillCaptainArenaBaseData_Core(o, ref target[rootIndex][childIndex], ref stringBuilder);

					++childIndex;
				}

				++rootIndex;
			}
		}
		else stringBuilder.AppendLine("convert error " + stName);
	}
	/// <summary>
	/// Reads a finisher-style record with action_movie and arr_m_no right after name. It has no
	/// cost, ip, tr, hk, image, effect or omega_movie. It keeps type, range, color, attr, both ba_
	/// and bl_ pairs, the nine numbered groups and detail.
	/// </summary>
	static void ParseStruct_SSvSkillFinisherCaptainBaseData_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvSkillFinisherCaptainBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
				
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
				
		// action_movie is read as a string here and in the finisher captain arena record.
		ParseString(dictionary, "action_movie", ref target.action_movie, ref stringBuilder);
				
		ParseString(dictionary, "arr_m_no", ref target.arr_m_no, ref stringBuilder);
				
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
				
		ParseString(dictionary, "range", ref target.range, ref stringBuilder);
				
		ParseInt(dictionary, "color", ref target.color, ref stringBuilder);
				
		ParseInt(dictionary, "attr", ref target.attr, ref stringBuilder);
				
		// All four ba_ and bl_ floats are read for this type, in the same order as in the finisher
		// arena record.
		ParseFloat(dictionary, "ba_d", ref target.ba_d, ref stringBuilder);
				
		ParseFloat(dictionary, "ba_a", ref target.ba_a, ref stringBuilder);
				
		ParseFloat(dictionary, "bl_d", ref target.bl_d, ref stringBuilder);
				
		ParseFloat(dictionary, "bl_a", ref target.bl_a, ref stringBuilder);
				
		// The nine groups use the same key pattern and types as in the finisher arena record, so
		// the two can share field layouts for these keys.
		ParseInt(dictionary, "p1t", ref target.p1t, ref stringBuilder);
				
		ParseFloat(dictionary, "p1v", ref target.p1v, ref stringBuilder);
				
		ParseFloat(dictionary, "p1u", ref target.p1u, ref stringBuilder);
				
		ParseInt(dictionary, "p2t", ref target.p2t, ref stringBuilder);
				
		ParseFloat(dictionary, "p2v", ref target.p2v, ref stringBuilder);
				
		ParseFloat(dictionary, "p2u", ref target.p2u, ref stringBuilder);
				
		ParseInt(dictionary, "p3t", ref target.p3t, ref stringBuilder);
				
		ParseFloat(dictionary, "p3v", ref target.p3v, ref stringBuilder);
				
		ParseFloat(dictionary, "p3u", ref target.p3u, ref stringBuilder);
				
		ParseInt(dictionary, "p4t", ref target.p4t, ref stringBuilder);
				
		ParseFloat(dictionary, "p4v", ref target.p4v, ref stringBuilder);
				
		ParseFloat(dictionary, "p4u", ref target.p4u, ref stringBuilder);
				
		ParseInt(dictionary, "p5t", ref target.p5t, ref stringBuilder);
				
		ParseFloat(dictionary, "p5v", ref target.p5v, ref stringBuilder);
				
		ParseFloat(dictionary, "p5u", ref target.p5u, ref stringBuilder);
				
		ParseInt(dictionary, "p6t", ref target.p6t, ref stringBuilder);
				
		ParseFloat(dictionary, "p6v", ref target.p6v, ref stringBuilder);
				
		ParseFloat(dictionary, "p6u", ref target.p6u, ref stringBuilder);
				
		ParseInt(dictionary, "p7t", ref target.p7t, ref stringBuilder);
				
		ParseFloat(dictionary, "p7v", ref target.p7v, ref stringBuilder);
				
		ParseFloat(dictionary, "p7u", ref target.p7u, ref stringBuilder);
				
		ParseInt(dictionary, "p8t", ref target.p8t, ref stringBuilder);
				
		ParseFloat(dictionary, "p8v", ref target.p8v, ref stringBuilder);
				
		ParseFloat(dictionary, "p8u", ref target.p8u, ref stringBuilder);
				
		ParseInt(dictionary, "p9t", ref target.p9t, ref stringBuilder);
				
		ParseFloat(dictionary, "p9v", ref target.p9v, ref stringBuilder);
				
		ParseFloat(dictionary, "p9u", ref target.p9u, ref stringBuilder);
				
		ParseString(dictionary, "detail", ref target.detail, ref stringBuilder);
	}
	/// <summary>
	/// Single-record form for the finisher captain record. It resets target only when the key is
	/// present.
	/// </summary>
	public static void ParseStruct_SSvSkillFinisherCaptainBaseData(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSkillFinisherCaptainBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvSkillFinisherCaptainBaseData();

			System.Collections.Generic.Dictionary<string, object> dic = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvSkillFinisherCaptainBaseData_Core(dic, ref target, ref stringBuilder);
		}
		else stringBuilder.AppendLine("convert error " + stName);
	}
	/// <summary>
	/// Flat array form for the finisher captain record. A list of n elements gives an array of
	/// exactly n, filled in list order.
	/// </summary>
	public static void ParseStructArray_SSvSkillFinisherCaptainBaseData(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSkillFinisherCaptainBaseData[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary[stName];
			target = new SSvSkillFinisherCaptainBaseData[list.Count];

			int index = 0;
			foreach (object d in list)
			{
				target[index] = new SSvSkillFinisherCaptainBaseData();

				System.Collections.Generic.Dictionary<string, object> o = (System.Collections.Generic.Dictionary<string, object>)d;
				ParseStruct_SSvSkillFinisherCaptainBaseData_Core(o, ref target[index], ref stringBuilder);

				++index;
			}
		}
		else stringBuilder.AppendLine("convert error " + stName);
	}
	/// <summary>
	/// Jagged form for the finisher captain record. It throws on a row that is not a
	/// List&lt;object&gt; or an element that is not a dictionary.
	/// </summary>
	public static void ParseStructArrayArray_SSvSkillFinisherCaptainBaseData(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSkillFinisherCaptainBaseData[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			System.Collections.Generic.List<object> rootList = (System.Collections.Generic.List<object>)dictionary[stName];
			target = new SSvSkillFinisherCaptainBaseData[rootList.Count][];

			int rootIndex = 0;
			foreach (System.Collections.Generic.List<object> row in rootList)
			{
				target[rootIndex] = new SSvSkillFinisherCaptainBaseData[row.Count];

				int childIndex = 0;
				foreach (object d in row)
				{
					target[rootIndex][childIndex] = new SSvSkillFinisherCaptainBaseData();

					System.Collections.Generic.Dictionary<string, object> o = (System.Collections.Generic.Dictionary<string, object>)d;
					ParseStruct_SSvSkillFinisherCaptainBaseData_Core(o, ref target[rootIndex][childIndex], ref stringBuilder);

					++childIndex;
				}

				++rootIndex;
			}
		}
		else stringBuilder.AppendLine("convert error " + stName);
	}
	/// <summary>
	/// Reads the finisher captain keys plus turn, ip, tr and hk after attr. It has no bl_ pair, and
	/// the nine groups and detail follow the ba_ pair.
	/// </summary>
	static void ParseStruct_SSvSkillFinisherCaptainArenaBaseData_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvSkillFinisherCaptainArenaBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
				
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
				
		ParseString(dictionary, "action_movie", ref target.action_movie, ref stringBuilder);
				
		ParseString(dictionary, "arr_m_no", ref target.arr_m_no, ref stringBuilder);
				
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
				
		ParseString(dictionary, "range", ref target.range, ref stringBuilder);
				
		ParseInt(dictionary, "color", ref target.color, ref stringBuilder);
				
		ParseInt(dictionary, "attr", ref target.attr, ref stringBuilder);
				
		// turn is read only for this record type.
		ParseInt(dictionary, "turn", ref target.turn, ref stringBuilder);
				
		ParseInt(dictionary, "ip", ref target.ip, ref stringBuilder);
				
		ParseInt(dictionary, "tr", ref target.tr, ref stringBuilder);
				
		ParseInt(dictionary, "hk", ref target.hk, ref stringBuilder);
				
		// Only ba_d and ba_a are read here. bl_d and bl_a are absent from this record's key list.
		ParseFloat(dictionary, "ba_d", ref target.ba_d, ref stringBuilder);
				
		ParseFloat(dictionary, "ba_a", ref target.ba_a, ref stringBuilder);
				
		ParseInt(dictionary, "p1t", ref target.p1t, ref stringBuilder);
				
		ParseFloat(dictionary, "p1v", ref target.p1v, ref stringBuilder);
				
		ParseFloat(dictionary, "p1u", ref target.p1u, ref stringBuilder);
				
		ParseInt(dictionary, "p2t", ref target.p2t, ref stringBuilder);
				
		ParseFloat(dictionary, "p2v", ref target.p2v, ref stringBuilder);
				
		ParseFloat(dictionary, "p2u", ref target.p2u, ref stringBuilder);
				
		ParseInt(dictionary, "p3t", ref target.p3t, ref stringBuilder);
				
		ParseFloat(dictionary, "p3v", ref target.p3v, ref stringBuilder);
				
		ParseFloat(dictionary, "p3u", ref target.p3u, ref stringBuilder);
				
		ParseInt(dictionary, "p4t", ref target.p4t, ref stringBuilder);
				
		ParseFloat(dictionary, "p4v", ref target.p4v, ref stringBuilder);
				
		ParseFloat(dictionary, "p4u", ref target.p4u, ref stringBuilder);
				
		ParseInt(dictionary, "p5t", ref target.p5t, ref stringBuilder);
				
		ParseFloat(dictionary, "p5v", ref target.p5v, ref stringBuilder);
				
		ParseFloat(dictionary, "p5u", ref target.p5u, ref stringBuilder);
				
		ParseInt(dictionary, "p6t", ref target.p6t, ref stringBuilder);
				
		ParseFloat(dictionary, "p6v", ref target.p6v, ref stringBuilder);
				
		ParseFloat(dictionary, "p6u", ref target.p6u, ref stringBuilder);
				
		ParseInt(dictionary, "p7t", ref target.p7t, ref stringBuilder);
				
		ParseFloat(dictionary, "p7v", ref target.p7v, ref stringBuilder);
				
		ParseFloat(dictionary, "p7u", ref target.p7u, ref stringBuilder);
				
		ParseInt(dictionary, "p8t", ref target.p8t, ref stringBuilder);
				
		ParseFloat(dictionary, "p8v", ref target.p8v, ref stringBuilder);
				
		ParseFloat(dictionary, "p8u", ref target.p8u, ref stringBuilder);
				
		ParseInt(dictionary, "p9t", ref target.p9t, ref stringBuilder);
				
		ParseFloat(dictionary, "p9v", ref target.p9v, ref stringBuilder);
				
		ParseFloat(dictionary, "p9u", ref target.p9u, ref stringBuilder);
				
		ParseString(dictionary, "detail", ref target.detail, ref stringBuilder);
	}
	/// <summary>
	/// Single-record form for the finisher captain arena record, with the same reset, cast and
	/// convert error behaviour as the other single forms.
	/// </summary>
	public static void ParseStruct_SSvSkillFinisherCaptainArenaBaseData(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSkillFinisherCaptainArenaBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvSkillFinisherCaptainArenaBaseData();

			System.Collections.Generic.Dictionary<string, object> dic = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvSkillFinisherCaptainArenaBaseData_Core(dic, ref target, ref stringBuilder);
		}
		else stringBuilder.AppendLine("convert error " + stName);
	}
	/// <summary>
	/// Flat array form for the finisher captain arena record. index moves in step with foreach so
	/// each element lands in its own slot.
	/// </summary>
	public static void ParseStructArray_SSvSkillFinisherCaptainArenaBaseData(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSkillFinisherCaptainArenaBaseData[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary[stName];
			target = new SSvSkillFinisherCaptainArenaBaseData[list.Count];

			int index = 0;
			foreach (object d in list)
			{
				target[index] = new SSvSkillFinisherCaptainArenaBaseData();

				System.Collections.Generic.Dictionary<string, object> o = (System.Collections.Generic.Dictionary<string, object>)d;
				ParseStruct_SSvSkillFinisherCaptainArenaBaseData_Core(o, ref target[index], ref stringBuilder);

				++index;
			}
		}
		else stringBuilder.AppendLine("convert error " + stName);
	}
	/// <summary>
	/// Jagged form for the finisher captain arena record. Rows may have different lengths,
	/// including zero.
	/// </summary>
	public static void ParseStructArrayArray_SSvSkillFinisherCaptainArenaBaseData(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSkillFinisherCaptainArenaBaseData[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			System.Collections.Generic.List<object> rootList = (System.Collections.Generic.List<object>)dictionary[stName];
			target = new SSvSkillFinisherCaptainArenaBaseData[rootList.Count][];

			int rootIndex = 0;
			foreach (System.Collections.Generic.List<object> row in rootList)
			{
				target[rootIndex] = new SSvSkillFinisherCaptainArenaBaseData[row.Count];

				int childIndex = 0;
				foreach (object d in row)
				{
					target[rootIndex][childIndex] = new SSvSkillFinisherCaptainArenaBaseData();

					System.Collections.Generic.Dictionary<string, object> o = (System.Collections.Generic.Dictionary<string, object>)d;
					ParseStruct_SSvSkillFinisherCaptainArenaBaseData_Core(o, ref target[rootIndex][childIndex], ref stringBuilder);

					++childIndex;
				}

				++rootIndex;
			}
		}
		else stringBuilder.AppendLine("convert error " + stName);
	}
	/// <summary>
	/// Reads the same keys, with the same helpers and in the same order, as the captain record: id,
	/// name, cond1, prm1 to prm5 and detail.
	/// </summary>
	static void ParseStruct_SSvSkillSupportBaseData_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvSkillSupportBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
				
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
				
		ParseInt(dictionary, "cond1_type", ref target.cond1_type, ref stringBuilder);
				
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
				
		ParseString(dictionary, "detail", ref target.detail, ref stringBuilder);
	}
	/// <summary>
	/// Single-record form for the support record. A present key resets target and parses the nested
	/// dictionary; a missing key appends "convert error " plus the key and leaves target unchanged.
	/// </summary>
	public static void ParseStruct_SSvSkillSupportBaseData(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSkillSupportBaseData target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvSkillSupportBaseData();

			// The nested value must be a Dictionary<string, object>, or InvalidCastException is
			// thrown after the reset.
			System.Collections.Generic.Dictionary<string, object> dic = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvSkillSupportBaseData_Core(dic, ref target, ref stringBuilder);
		}
		else stringBuilder.AppendLine("convert error " + stName);
	}
	/// <summary>
	/// Flat array form for the support record, returning one record per list element in list order.
	/// An empty list gives a zero-length array.
	/// </summary>
	public static void ParseStructArray_SSvSkillSupportBaseData(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSkillSupportBaseData[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary[stName];
			target = new SSvSkillSupportBaseData[list.Count];

			int index = 0;
			foreach (object d in list)
			{
				target[index] = new SSvSkillSupportBaseData();

				// An element of any other type throws here, leaving target as the new array with
				// the remaining slots unparsed.
				System.Collections.Generic.Dictionary<string, object> o = (System.Collections.Generic.Dictionary<string, object>)d;
				ParseStruct_SSvSkillSupportBaseData_Core(o, ref target[index], ref stringBuilder);

				++index;
			}
		}
		else stringBuilder.AppendLine("convert error " + stName);
	}
}
