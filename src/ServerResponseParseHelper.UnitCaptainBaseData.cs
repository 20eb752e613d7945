/*
 * Converts nested Dictionary<string, object> and List<object> trees, as a parsed server response
 * presents them, into five record types: unit base data, unit arena parameters, captain base data,
 * unit attribute data and support base data. Each type has a private _Core method that reads its
 * fields one key at a time through the shared ParseInt, ParseString, ParseFloat, ParseByte,
 * ParseShort and array helpers. Each type also has three public entry points that find a single
 * object, a list, or a list of lists under a named key and pass each inner dictionary to that
 * _Core method. One StringBuilder is passed by ref through every call, so all conversion error
 * lines for a response build up in one log.
 */
using System.Collections.Generic;
using System.Text;

public partial class ServerResponseParseHelper
{

	/// <summary>
	/// Fills target one field at a time from a dictionary the caller has already picked out. It
	/// does no key lookup or null check of its own and does not create target; the public wrappers
	/// below look up the key and create the instance first. Each string literal is the key read
	/// from the server data, so if a field is renamed, the literal must stay as the server sends
	/// it. The calls do not depend on each other; their order only sets the order in which any
	/// error lines reach stringBuilder.
	/// </summary>
	private static void ParseStruct_SSvUnitBaseData_Core(Dictionary<string, object> dictionary, ref SSvUnitBaseData target, ref StringBuilder stringBuilder)
	{
		// The helper is chosen to match the declared type of each field. A ref argument must match
		// the field's type exactly, so changing a field's type without switching the helper here
		// fails to compile.
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "group_id", ref target.group_id, ref stringBuilder);
		ParseInt(dictionary, "rarity", ref target.rarity, ref stringBuilder);
		// String fields such as m_name through w_name are mixed in among the int fields. Each one
		// goes through ParseString under a key spelled exactly like the field.
		ParseString(dictionary, "m_name", ref target.m_name, ref stringBuilder);
		ParseString(dictionary, "m_code", ref target.m_code, ref stringBuilder);
		ParseString(dictionary, "p_name", ref target.p_name, ref stringBuilder);
		ParseString(dictionary, "p_nick", ref target.p_nick, ref stringBuilder);
		ParseString(dictionary, "p_code1", ref target.p_code1, ref stringBuilder);
		ParseString(dictionary, "p_code2", ref target.p_code2, ref stringBuilder);
		ParseString(dictionary, "p_code3", ref target.p_code3, ref stringBuilder);
		ParseString(dictionary, "p_code4", ref target.p_code4, ref stringBuilder);
		ParseString(dictionary, "p_code5", ref target.p_code5, ref stringBuilder);
		ParseString(dictionary, "p_sub", ref target.p_sub, ref stringBuilder);
		ParseString(dictionary, "w_name", ref target.w_name, ref stringBuilder);
		// cost, size and role are read as int here, while the captain and support parsers below
		// read a key named cost as byte; each parser writes only into its own struct.
		ParseInt(dictionary, "cost", ref target.cost, ref stringBuilder);
		ParseInt(dictionary, "size", ref target.size, ref stringBuilder);
		ParseInt(dictionary, "role", ref target.role, ref stringBuilder);
		ParseInt(dictionary, "attr1", ref target.attr1, ref stringBuilder);
		ParseInt(dictionary, "attr2", ref target.attr2, ref stringBuilder);
		ParseInt(dictionary, "attr3", ref target.attr3, ref stringBuilder);
		ParseInt(dictionary, "attr4", ref target.attr4, ref stringBuilder);
		ParseInt(dictionary, "attr5", ref target.attr5, ref stringBuilder);
		ParseInt(dictionary, "ng_base", ref target.ng_base, ref stringBuilder);
		ParseInt(dictionary, "ng_mat", ref target.ng_mat, ref stringBuilder);
		ParseInt(dictionary, "ng_sell", ref target.ng_sell, ref stringBuilder);
		ParseInt(dictionary, "ring", ref target.ring, ref stringBuilder);
		ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
		ParseInt(dictionary, "ss", ref target.ss, ref stringBuilder);
		ParseInt(dictionary, "exp", ref target.exp, ref stringBuilder);
		ParseInt(dictionary, "hp_s", ref target.hp_s, ref stringBuilder);
		ParseInt(dictionary, "hp_e", ref target.hp_e, ref stringBuilder);
		ParseInt(dictionary, "hp_lb", ref target.hp_lb, ref stringBuilder);
		ParseInt(dictionary, "hp1", ref target.hp1, ref stringBuilder);
		ParseInt(dictionary, "hp2", ref target.hp2, ref stringBuilder);
		ParseInt(dictionary, "atk_s", ref target.atk_s, ref stringBuilder);
		ParseInt(dictionary, "atk_e", ref target.atk_e, ref stringBuilder);
		ParseInt(dictionary, "atk_lb", ref target.atk_lb, ref stringBuilder);
		ParseInt(dictionary, "atk1", ref target.atk1, ref stringBuilder);
		ParseInt(dictionary, "atk2", ref target.atk2, ref stringBuilder);
		ParseInt(dictionary, "def_s", ref target.def_s, ref stringBuilder);
		ParseInt(dictionary, "def_e", ref target.def_e, ref stringBuilder);
		ParseInt(dictionary, "def_lb", ref target.def_lb, ref stringBuilder);
		ParseInt(dictionary, "def1", ref target.def1, ref stringBuilder);
		ParseInt(dictionary, "def2", ref target.def2, ref stringBuilder);
		ParseInt(dictionary, "agi_s", ref target.agi_s, ref stringBuilder);
		ParseInt(dictionary, "agi_e", ref target.agi_e, ref stringBuilder);
		ParseInt(dictionary, "agi_lb", ref target.agi_lb, ref stringBuilder);
		ParseInt(dictionary, "agi1", ref target.agi1, ref stringBuilder);
		ParseInt(dictionary, "agi2", ref target.agi2, ref stringBuilder);
		ParseInt(dictionary, "grow_type", ref target.grow_type, ref stringBuilder);
		ParseInt(dictionary, "exp_type", ref target.exp_type, ref stringBuilder);
		ParseInt(dictionary, "r_cost", ref target.r_cost, ref stringBuilder);
		ParseInt(dictionary, "bns1", ref target.bns1, ref stringBuilder);
		ParseInt(dictionary, "bns2", ref target.bns2, ref stringBuilder);
		ParseInt(dictionary, "bns3", ref target.bns3, ref stringBuilder);
		ParseInt(dictionary, "slot", ref target.slot, ref stringBuilder);
		// mv through scale are float fields, so these keys go through ParseFloat rather than
		// ParseInt.
		ParseFloat(dictionary, "mv", ref target.mv, ref stringBuilder);
		ParseFloat(dictionary, "guard", ref target.guard, ref stringBuilder);
		ParseFloat(dictionary, "cut", ref target.cut, ref stringBuilder);
		ParseFloat(dictionary, "rds_bd", ref target.rds_bd, ref stringBuilder);
		ParseFloat(dictionary, "rds_atk_b", ref target.rds_atk_b, ref stringBuilder);
		ParseFloat(dictionary, "rds_atk_f", ref target.rds_atk_f, ref stringBuilder);
		ParseFloat(dictionary, "scale", ref target.scale, ref stringBuilder);
		ParseInt(dictionary, "search", ref target.search, ref stringBuilder);
		// adapt_fld, adapt_sea, adapt_sky, adapt_spc and fly are byte fields and are the only
		// ParseByte calls in this method.
		ParseByte(dictionary, "adapt_fld", ref target.adapt_fld, ref stringBuilder);
		ParseByte(dictionary, "adapt_sea", ref target.adapt_sea, ref stringBuilder);
		ParseByte(dictionary, "adapt_sky", ref target.adapt_sky, ref stringBuilder);
		ParseByte(dictionary, "adapt_spc", ref target.adapt_spc, ref stringBuilder);
		ParseByte(dictionary, "fly", ref target.fly, ref stringBuilder);
		// The skl_ keys come in numbered groups, and each group uses a different suffix pattern:
		// f1 with f1s; m1 with m1_lv, m1_omega and m1s; u1 with u1f; and later sp1 to sp8. Every
		// key maps to a field with exactly the same name.
		ParseInt(dictionary, "skl_f1", ref target.skl_f1, ref stringBuilder);
		ParseInt(dictionary, "skl_f1s", ref target.skl_f1s, ref stringBuilder);
		ParseInt(dictionary, "skl_f2", ref target.skl_f2, ref stringBuilder);
		ParseInt(dictionary, "skl_f2s", ref target.skl_f2s, ref stringBuilder);
		ParseInt(dictionary, "skl_f3", ref target.skl_f3, ref stringBuilder);
		ParseInt(dictionary, "skl_f3s", ref target.skl_f3s, ref stringBuilder);
		ParseInt(dictionary, "skl_m1", ref target.skl_m1, ref stringBuilder);
		ParseInt(dictionary, "skl_m1_lv", ref target.skl_m1_lv, ref stringBuilder);
		ParseInt(dictionary, "skl_m1_omega", ref target.skl_m1_omega, ref stringBuilder);
		ParseInt(dictionary, "skl_m1s", ref target.skl_m1s, ref stringBuilder);
		ParseInt(dictionary, "skl_m2", ref target.skl_m2, ref stringBuilder);
		ParseInt(dictionary, "skl_m2_lv", ref target.skl_m2_lv, ref stringBuilder);
		ParseInt(dictionary, "skl_m2_omega", ref target.skl_m2_omega, ref stringBuilder);
		ParseInt(dictionary, "skl_m2s", ref target.skl_m2s, ref stringBuilder);
		ParseInt(dictionary, "skl_m3", ref target.skl_m3, ref stringBuilder);
		ParseInt(dictionary, "skl_m3_lv", ref target.skl_m3_lv, ref stringBuilder);
		ParseInt(dictionary, "skl_m3_omega", ref target.skl_m3_omega, ref stringBuilder);
		ParseInt(dictionary, "skl_m3s", ref target.skl_m3s, ref stringBuilder);
		ParseInt(dictionary, "skl_u1", ref target.skl_u1, ref stringBuilder);
		ParseInt(dictionary, "skl_u1f", ref target.skl_u1f, ref stringBuilder);
		ParseInt(dictionary, "skl_u2", ref target.skl_u2, ref stringBuilder);
		ParseInt(dictionary, "skl_u2f", ref target.skl_u2f, ref stringBuilder);
		ParseInt(dictionary, "skl_u3", ref target.skl_u3, ref stringBuilder);
		ParseInt(dictionary, "skl_u3f", ref target.skl_u3f, ref stringBuilder);
		ParseInt(dictionary, "skl_u4", ref target.skl_u4, ref stringBuilder);
		ParseInt(dictionary, "skl_u4f", ref target.skl_u4f, ref stringBuilder);
		// pfb_id1 to pfb_id3 are three separate int fields, each read by its own call, not one
		// array.
		ParseInt(dictionary, "pfb_id1", ref target.pfb_id1, ref stringBuilder);
		ParseInt(dictionary, "pfb_id2", ref target.pfb_id2, ref stringBuilder);
		ParseInt(dictionary, "pfb_id3", ref target.pfb_id3, ref stringBuilder);
		// lower, upper, atk_speed, shot_speed and critical form a second float run after the int
		// skill fields.
		ParseFloat(dictionary, "lower", ref target.lower, ref stringBuilder);
		ParseFloat(dictionary, "upper", ref target.upper, ref stringBuilder);
		ParseFloat(dictionary, "atk_speed", ref target.atk_speed, ref stringBuilder);
		ParseFloat(dictionary, "shot_speed", ref target.shot_speed, ref stringBuilder);
		ParseFloat(dictionary, "critical", ref target.critical, ref stringBuilder);
		ParseInt(dictionary, "range", ref target.range, ref stringBuilder);
		ParseInt(dictionary, "w_attr", ref target.w_attr, ref stringBuilder);
		ParseString(dictionary, "movie", ref target.movie, ref stringBuilder);
		ParseString(dictionary, "img_p", ref target.img_p, ref stringBuilder);
		ParseString(dictionary, "img_m", ref target.img_m, ref stringBuilder);
		ParseInt(dictionary, "title", ref target.title, ref stringBuilder);
		ParseString(dictionary, "detail_m", ref target.detail_m, ref stringBuilder);
		ParseString(dictionary, "detail_p", ref target.detail_p, ref stringBuilder);
		ParseInt(dictionary, "skl_sp1", ref target.skl_sp1, ref stringBuilder);
		ParseInt(dictionary, "skl_sp2", ref target.skl_sp2, ref stringBuilder);
		ParseInt(dictionary, "skl_sp3", ref target.skl_sp3, ref stringBuilder);
		ParseInt(dictionary, "skl_sp4", ref target.skl_sp4, ref stringBuilder);
		ParseInt(dictionary, "skl_sp5", ref target.skl_sp5, ref stringBuilder);
		ParseInt(dictionary, "skl_sp6", ref target.skl_sp6, ref stringBuilder);
		ParseInt(dictionary, "skl_sp7", ref target.skl_sp7, ref stringBuilder);
		ParseInt(dictionary, "skl_sp8", ref target.skl_sp8, ref stringBuilder);
		// critical_rate is a float field separate from the critical field read above, and each is
		// filled from its own key.
		ParseFloat(dictionary, "critical_rate", ref target.critical_rate, ref stringBuilder);
		ParseString(dictionary, "live2d", ref target.live2d, ref stringBuilder);
		ParseInt(dictionary, "notice_skill_id", ref target.notice_skill_id, ref stringBuilder);
		ParseInt(dictionary, "album_hidden", ref target.album_hidden, ref stringBuilder);
		ParseInt(dictionary, "voice", ref target.voice, ref stringBuilder);
		ParseInt(dictionary, "skl_f_omega", ref target.skl_f_omega, ref stringBuilder);
		// This is the last key read. A key the server adds is ignored until a matching line is
		// added to this method, because only the keys listed here are looked up.
		ParseInt(dictionary, "sell_group_id", ref target.sell_group_id, ref stringBuilder);
	}
	/// <summary>
	/// Replaces target with a new instance and fills it from the object stored under stName. If
	/// stName is absent, target stays exactly as the caller passed it and one "convert error" line
	/// naming the key is appended. A caller can therefore detect a missing object only through the
	/// log, since the method returns nothing.
	/// </summary>
	public static void ParseStruct_SSvUnitBaseData(Dictionary<string, object> dictionary, string stName, ref SSvUnitBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// Because the instance is created before parsing, no value from the previous target
			// survives, even for a field whose key the sub-dictionary lacks.
			target = new SSvUnitBaseData();
			// A non-null value under stName must be a Dictionary<string, object>. A value of any
			// other type makes this cast throw InvalidCastException, and nothing here catches it.
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvUnitBaseData_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			// Only a missing key is logged at this level. Any field-level messages can only come
			// from the helpers called in _Core, which receive the same builder.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Follows the single-object contract, but the key must hold a list whose every element is a
	/// Dictionary&lt;string, object&gt;. Each element is parsed by the shared _Core method into its
	/// own slot of a newly built array.
	/// </summary>
	public static void ParseStructArray_SSvUnitBaseData(Dictionary<string, object> dictionary, string stName, ref SSvUnitBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// Another value type makes this cast throw InvalidCastException. A null value casts to
			// a null list, and list.Count then throws NullReferenceException.
			List<object> list = (List<object>)dictionary[stName];
			// The array is sized once from list.Count. index then walks it 0..Count-1 in list order,
			// so the index always stays in range.
			target = new SSvUnitBaseData[list.Count];
			int index = 0;
			foreach (object element in list)
			{
				// Each slot gets its own fresh instance before _Core fills it. No entry takes
				// values from another entry or from the array target held before the call.
				target[index] = new SSvUnitBaseData();
				Dictionary<string, object> subDictionary = (Dictionary<string, object>)element;
				// Passing ref target[index] lets _Core write directly into the array slot. The new
				// array is assigned to target before the loop, so if a later element's cast
				// throws, the caller keeps an array in which that slot and every slot after it
				// still hold their default value.
				ParseStruct_SSvUnitBaseData_Core(subDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Handles a list of lists and produces a jagged array whose rows can differ in length.
	/// Example: [[a, b], [c], []] gives target.Length 3, with rows of length 2, 1 and 0; a, b and c
	/// are each parsed by _Core into their own slot.
	/// </summary>
	public static void ParseStructArrayArray_SSvUnitBaseData(Dictionary<string, object> dictionary, string stName, ref SSvUnitBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			// Only the outer array is sized here. Each row array is created inside the loop once
			// that row's own Count is known.
			target = new SSvUnitBaseData[list.Count][];
			int index = 0;
			// The foreach casts every outer element to List<object>, so the outer list may hold
			// only lists. A dictionary placed directly in it throws InvalidCastException here
			// instead of being parsed.
			foreach (List<object> row in list)
			{
				// Each row is sized from its own inner Count, and innerIndex starts again at 0 for
				// every row, which keeps it within that row's bounds.
				target[index] = new SSvUnitBaseData[row.Count];
				int innerIndex = 0;
				foreach (object element in row)
				{
					target[index][innerIndex] = new SSvUnitBaseData();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)element;
					// Every element of every row shares the one stringBuilder, so errors from all
					// rows end up in a single log in row-major order.
					ParseStruct_SSvUnitBaseData_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				// index moves on only after all of a row's elements are done, so target[index]
				// always refers to the row being read.
				index++;
			}
		}
		else
		{
			// A missing key leaves the caller's jagged array untouched, including any rows it
			// already had.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Reads three keys, each through the array helper for the matching element type: int, byte and
	/// float. Unlike the other _Core methods, this one reads no scalar field.
	/// </summary>
	private static void ParseStruct_SSvUnitParamArenaBaseData_Core(Dictionary<string, object> dictionary, ref SSvUnitParamArenaBaseData target, ref StringBuilder stringBuilder)
	{
		ParseIntArray(dictionary, "i", ref target.i, ref stringBuilder);
		ParseByteArray(dictionary, "b", ref target.b, ref stringBuilder);
		ParseFloatArray(dictionary, "f", ref target.f, ref stringBuilder);
	}
	/// <summary>
	/// Follows the same single-object contract as the unit base data wrapper: a missing key logs
	/// one line and leaves target as it was.
	/// </summary>
	public static void ParseStruct_SSvUnitParamArenaBaseData(Dictionary<string, object> dictionary, string stName, ref SSvUnitParamArenaBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// The new instance is created before the three array fields are filled, so no array
			// from the previous target is kept.
			target = new SSvUnitParamArenaBaseData();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvUnitParamArenaBaseData_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// An empty server list yields an empty array. Element order is kept, since index advances once
	/// per element.
	/// </summary>
	public static void ParseStructArray_SSvUnitParamArenaBaseData(Dictionary<string, object> dictionary, string stName, ref SSvUnitParamArenaBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// Follows the same list rules as the unit base data array parser: the value must be a
			// List<object> of dictionaries, or the casts throw.
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvUnitParamArenaBaseData[list.Count];
			int index = 0;
			foreach (object element in list)
			{
				target[index] = new SSvUnitParamArenaBaseData();
				Dictionary<string, object> subDictionary = (Dictionary<string, object>)element;
				ParseStruct_SSvUnitParamArenaBaseData_Core(subDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Builds a jagged array of arena records using the same row-by-row sizing as the unit base
	/// data version, so an empty inner list gives a zero-length row.
	/// </summary>
	public static void ParseStructArrayArray_SSvUnitParamArenaBaseData(Dictionary<string, object> dictionary, string stName, ref SSvUnitParamArenaBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvUnitParamArenaBaseData[list.Count][];
			int index = 0;
			// Every outer element must be a List<object>; a non-list element throws
			// InvalidCastException at this foreach.
			foreach (List<object> row in list)
			{
				target[index] = new SSvUnitParamArenaBaseData[row.Count];
				int innerIndex = 0;
				foreach (object element in row)
				{
					target[index][innerIndex] = new SSvUnitParamArenaBaseData();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)element;
					ParseStruct_SSvUnitParamArenaBaseData_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Some keys here share names with the unit parser but use narrower types. rarity, cost,
	/// cost_arena and ng_sell go through ParseByte, and voice goes through ParseShort, while the
	/// unit parser reads rarity, cost, ng_sell and voice as int.
	/// </summary>
	private static void ParseStruct_SSvCaptainBaseData_Core(Dictionary<string, object> dictionary, ref SSvCaptainBaseData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseString(dictionary, "cap_name", ref target.cap_name, ref stringBuilder);
		ParseString(dictionary, "nick_name", ref target.nick_name, ref stringBuilder);
		ParseString(dictionary, "cap_kana", ref target.cap_kana, ref stringBuilder);
		ParseString(dictionary, "ship_name", ref target.ship_name, ref stringBuilder);
		ParseString(dictionary, "ship_kana", ref target.ship_kana, ref stringBuilder);
		// Four byte fields in a row, then ints again from hp onward; the helper for each must keep
		// matching the field's declared type.
		ParseByte(dictionary, "rarity", ref target.rarity, ref stringBuilder);
		ParseByte(dictionary, "cost", ref target.cost, ref stringBuilder);
		ParseByte(dictionary, "cost_arena", ref target.cost_arena, ref stringBuilder);
		ParseByte(dictionary, "ng_sell", ref target.ng_sell, ref stringBuilder);
		ParseInt(dictionary, "hp", ref target.hp, ref stringBuilder);
		ParseInt(dictionary, "hp_a", ref target.hp_a, ref stringBuilder);
		ParseInt(dictionary, "rec", ref target.rec, ref stringBuilder);
		ParseInt(dictionary, "rec_a", ref target.rec_a, ref stringBuilder);
		ParseInt(dictionary, "atk", ref target.atk, ref stringBuilder);
		ParseInt(dictionary, "mat_a", ref target.mat_a, ref stringBuilder);
		ParseInt(dictionary, "mat_b", ref target.mat_b, ref stringBuilder);
		ParseInt(dictionary, "mat_c", ref target.mat_c, ref stringBuilder);
		ParseInt(dictionary, "mat_d", ref target.mat_d, ref stringBuilder);
		// skl_id, skl_id2 and the two skl_arena_id keys are separate int fields, and each is
		// paired in key order with its own skl_serif field where one exists.
		ParseInt(dictionary, "skl_id", ref target.skl_id, ref stringBuilder);
		ParseInt(dictionary, "skl_serif", ref target.skl_serif, ref stringBuilder);
		ParseInt(dictionary, "skl_id2", ref target.skl_id2, ref stringBuilder);
		ParseInt(dictionary, "skl_serif2", ref target.skl_serif2, ref stringBuilder);
		ParseInt(dictionary, "skl_arena_id", ref target.skl_arena_id, ref stringBuilder);
		ParseInt(dictionary, "skl_arena_id2", ref target.skl_arena_id2, ref stringBuilder);
		ParseInt(dictionary, "ring", ref target.ring, ref stringBuilder);
		ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
		ParseString(dictionary, "img_c", ref target.img_c, ref stringBuilder);
		ParseInt(dictionary, "title", ref target.title, ref stringBuilder);
		ParseString(dictionary, "c_detail", ref target.c_detail, ref stringBuilder);
		ParseString(dictionary, "s_detail", ref target.s_detail, ref stringBuilder);
		ParseInt(dictionary, "open_qid", ref target.open_qid, ref stringBuilder);
		// serif_u99, serif_u50, serif_u25 and serif_core are four independent int fields, each
		// read under its own key.
		ParseInt(dictionary, "serif_u99", ref target.serif_u99, ref stringBuilder);
		ParseInt(dictionary, "serif_u50", ref target.serif_u50, ref stringBuilder);
		ParseInt(dictionary, "serif_u25", ref target.serif_u25, ref stringBuilder);
		ParseInt(dictionary, "serif_core", ref target.serif_core, ref stringBuilder);
		// This is the only ParseShort call in the document, so voice is the one short field read
		// here.
		ParseShort(dictionary, "voice", ref target.voice, ref stringBuilder);
		ParseInt(dictionary, "move_range", ref target.move_range, ref stringBuilder);
		ParseInt(dictionary, "search_range", ref target.search_range, ref stringBuilder);
		ParseInt(dictionary, "attack_range", ref target.attack_range, ref stringBuilder);
		ParseInt(dictionary, "mp_max", ref target.mp_max, ref stringBuilder);
		// f_skl_id is the last captain key read; any later key in the server object is not looked
		// up.
		ParseInt(dictionary, "f_skl_id", ref target.f_skl_id, ref stringBuilder);
	}
	/// <summary>
	/// Single-object captain wrapper: it creates a new target only when stName exists, and
	/// otherwise appends one error line.
	/// </summary>
	public static void ParseStruct_SSvCaptainBaseData(Dictionary<string, object> dictionary, string stName, ref SSvCaptainBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// Creating the instance first means the captain fields all start from a new instance
			// rather than from the caller's previous target.
			target = new SSvCaptainBaseData();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvCaptainBaseData_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Array captain wrapper: one new instance per list element, filled by the captain _Core method
	/// in list order.
	/// </summary>
	public static void ParseStructArray_SSvCaptainBaseData(Dictionary<string, object> dictionary, string stName, ref SSvCaptainBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvCaptainBaseData[list.Count];
			int index = 0;
			foreach (object element in list)
			{
				target[index] = new SSvCaptainBaseData();
				Dictionary<string, object> subDictionary = (Dictionary<string, object>)element;
				ParseStruct_SSvCaptainBaseData_Core(subDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged captain wrapper: each row of the server list of lists becomes its own array, sized
	/// from that row's Count.
	/// </summary>
	public static void ParseStructArrayArray_SSvCaptainBaseData(Dictionary<string, object> dictionary, string stName, ref SSvCaptainBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvCaptainBaseData[list.Count][];
			int index = 0;
			// A non-list outer element throws InvalidCastException here; a row that is an empty
			// list becomes a zero-length array.
			foreach (List<object> row in list)
			{
				target[index] = new SSvCaptainBaseData[row.Count];
				int innerIndex = 0;
				foreach (object element in row)
				{
					target[index][innerIndex] = new SSvCaptainBaseData();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)element;
					ParseStruct_SSvCaptainBaseData_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Attribute records read only id and name. An object that carries extra keys still parses,
	/// because only these two keys are looked up.
	/// </summary>
	private static void ParseStruct_SSvUnitAttributeBaseData_Core(Dictionary<string, object> dictionary, ref SSvUnitAttributeBaseData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
	}
	/// <summary>
	/// A missing key leaves target unchanged and logs the key name; an existing key replaces target
	/// with a new instance before filling it.
	/// </summary>
	public static void ParseStruct_SSvUnitAttributeBaseData(Dictionary<string, object> dictionary, string stName, ref SSvUnitAttributeBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvUnitAttributeBaseData();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvUnitAttributeBaseData_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Each list element must be a dictionary holding at least the keys the attribute _Core reads,
	/// and the result keeps the list's order.
	/// </summary>
	public static void ParseStructArray_SSvUnitAttributeBaseData(Dictionary<string, object> dictionary, string stName, ref SSvUnitAttributeBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvUnitAttributeBaseData[list.Count];
			int index = 0;
			foreach (object element in list)
			{
				target[index] = new SSvUnitAttributeBaseData();
				Dictionary<string, object> subDictionary = (Dictionary<string, object>)element;
				ParseStruct_SSvUnitAttributeBaseData_Core(subDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged attribute parser. Example: [[x], [y, z]] gives rows of length 1 and 2, each filled by
	/// the attribute _Core.
	/// </summary>
	public static void ParseStructArrayArray_SSvUnitAttributeBaseData(Dictionary<string, object> dictionary, string stName, ref SSvUnitAttributeBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvUnitAttributeBaseData[list.Count][];
			int index = 0;
			foreach (List<object> row in list)
			{
				target[index] = new SSvUnitAttributeBaseData[row.Count];
				int innerIndex = 0;
				foreach (object element in row)
				{
					target[index][innerIndex] = new SSvUnitAttributeBaseData();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)element;
					ParseStruct_SSvUnitAttributeBaseData_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Support records read rarity, cost and three ng_ values as bytes, and six unit fields as
	/// ints.
	/// </summary>
	private static void ParseStruct_SSvSupportBaseData_Core(Dictionary<string, object> dictionary, ref SSvSupportBaseData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseString(dictionary, "kana", ref target.kana, ref stringBuilder);
		ParseString(dictionary, "nick_name", ref target.nick_name, ref stringBuilder);
		// rarity and cost are bytes here, as in the captain parser but unlike the unit parser, so
		// a server value must fit the byte field that ParseByte writes.
		ParseByte(dictionary, "rarity", ref target.rarity, ref stringBuilder);
		ParseByte(dictionary, "cost", ref target.cost, ref stringBuilder);
		ParseByte(dictionary, "ng_base", ref target.ng_base, ref stringBuilder);
		ParseByte(dictionary, "ng_mat", ref target.ng_mat, ref stringBuilder);
		ParseByte(dictionary, "ng_sell", ref target.ng_sell, ref stringBuilder);
		ParseInt(dictionary, "ring", ref target.ring, ref stringBuilder);
		ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
		ParseInt(dictionary, "skl_id", ref target.skl_id, ref stringBuilder);
		ParseString(dictionary, "img", ref target.img, ref stringBuilder);
		ParseInt(dictionary, "title", ref target.title, ref stringBuilder);
		ParseString(dictionary, "detail", ref target.detail, ref stringBuilder);
		// unit1 to unit6 are separate int fields, not an array, so a seventh value would need both
		// a new field and a new line here.
		ParseInt(dictionary, "unit1", ref target.unit1, ref stringBuilder);
		ParseInt(dictionary, "unit2", ref target.unit2, ref stringBuilder);
		ParseInt(dictionary, "unit3", ref target.unit3, ref stringBuilder);
		ParseInt(dictionary, "unit4", ref target.unit4, ref stringBuilder);
		ParseInt(dictionary, "unit5", ref target.unit5, ref stringBuilder);
		ParseInt(dictionary, "unit6", ref target.unit6, ref stringBuilder);
	}
	/// <summary>
	/// Single-object support wrapper with the same missing-key behaviour as the others: it appends
	/// one line and leaves target unchanged.
	/// </summary>
	public static void ParseStruct_SSvSupportBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSupportBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvSupportBaseData();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvSupportBaseData_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Array support wrapper: the result has one slot per list element, each a new instance filled
	/// by the support _Core.
	/// </summary>
	public static void ParseStructArray_SSvSupportBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSupportBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvSupportBaseData[list.Count];
			int index = 0;
			foreach (object element in list)
			{
				target[index] = new SSvSupportBaseData();
				Dictionary<string, object> subDictionary = (Dictionary<string, object>)element;
				ParseStruct_SSvSupportBaseData_Core(subDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged support wrapper: the outer array gets one row per inner list, and each row is sized
	/// from its own inner list.
	/// </summary>
	public static void ParseStructArrayArray_SSvSupportBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSupportBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvSupportBaseData[list.Count][];
			int index = 0;
			foreach (List<object> row in list)
			{
				// innerIndex starts again at 0 for each row, so every row array is filled from its
				// first slot to its own length.
				target[index] = new SSvSupportBaseData[row.Count];
				int innerIndex = 0;
				foreach (object element in row)
				{
					target[index][innerIndex] = new SSvSupportBaseData();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)element;
					ParseStruct_SSvSupportBaseData_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
		{
			// This is the last missing-key path in the document. It appends the same "convert
			// error" text as every other wrapper, so the key name is the only detail the log
			// gives.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
}
