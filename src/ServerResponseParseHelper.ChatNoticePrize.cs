/*
 * Turns an already-decoded tree of Dictionary<string, object> and List<object> values into typed
 * records for eight server record types, from a card record with dozens of stat fields down to a
 * one-field block-list entry. Each type has one private _Core routine that copies its fixed keys
 * into fields through the class's ParseInt, ParseLong, ParseByte, ParseFloat, ParseString and
 * array helpers. Each type also has three public wrappers: one for a single record, one for a flat
 * array and one for an array of arrays. Every wrapper first checks that its key exists, then casts
 * the value to the expected container, allocates fresh records and calls the _Core routine on each
 * one in list order. One StringBuilder is passed by reference through every call. When a wrapper's
 * key is absent, it appends a "convert error" line to the builder and leaves the caller's target
 * unchanged.
 */
using System.Collections.Generic;
using System.Text;

public partial class ServerResponseParseHelper 
{
	/// <summary>
	/// Copies each listed key of one card dictionary into the matching field of target. Each lookup
	/// is independent, so the order of these calls matters only for the order of anything the
	/// helpers write to stringBuilder. Because each field is passed by ref, a helper's parameter
	/// type must match the field's declared type exactly, so changing a field's type means
	/// switching to the helper for that type here as well.
	/// </summary>
	private static void ParseStruct_SSvGekitaiCard_Core(Dictionary<string, object> dictionary, ref SSvGekitaiCard target, ref StringBuilder stringBuilder)
	{
		// uniq_id is the only field of the card read through ParseLong; every other number goes
		// through an int, byte or float helper.
		ParseLong(dictionary,"uniq_id",ref target.uniq_id, ref stringBuilder);
		ParseInt(dictionary,"type",ref target.type, ref stringBuilder);
		ParseInt(dictionary,"bid",ref target.bid, ref stringBuilder);
		ParseByte(dictionary,"is_lock",ref target.is_lock, ref stringBuilder);
		ParseByte(dictionary,"limit",ref target.limit, ref stringBuilder);
		ParseInt(dictionary,"exp",ref target.exp, ref stringBuilder);
		ParseInt(dictionary,"lv",ref target.lv, ref stringBuilder);
		ParseInt(dictionary,"hp",ref target.hp, ref stringBuilder);
		ParseInt(dictionary,"atk",ref target.atk, ref stringBuilder);
		ParseInt(dictionary,"def",ref target.def, ref stringBuilder);
		ParseInt(dictionary,"agi",ref target.agi, ref stringBuilder);
		// mov and mov2 are the only two fields of this record read as floats; the other stats are
		// ints, and the cstm_ values are bytes.
		ParseFloat(dictionary,"mov",ref target.mov, ref stringBuilder);
		// The suffixed keys hp2 through mov2 are separate entries in the dictionary, each read on
		// its own; nothing here derives them from hp through mov.
		ParseInt(dictionary,"hp2",ref target.hp2, ref stringBuilder);
		ParseInt(dictionary,"atk2",ref target.atk2, ref stringBuilder);
		ParseInt(dictionary,"def2",ref target.def2, ref stringBuilder);
		ParseInt(dictionary,"agi2",ref target.agi2, ref stringBuilder);
		ParseFloat(dictionary,"mov2",ref target.mov2, ref stringBuilder);
		ParseInt(dictionary,"rec",ref target.rec, ref stringBuilder);
		ParseInt(dictionary,"total",ref target.total, ref stringBuilder);
		ParseInt(dictionary,"total2",ref target.total2, ref stringBuilder);
		ParseInt(dictionary,"f1_lv",ref target.f1_lv, ref stringBuilder);
		ParseInt(dictionary,"f2_lv",ref target.f2_lv, ref stringBuilder);
		ParseInt(dictionary,"f3_lv",ref target.f3_lv, ref stringBuilder);
		ParseInt(dictionary,"m1_lv",ref target.m1_lv, ref stringBuilder);
		ParseInt(dictionary,"m2_lv",ref target.m2_lv, ref stringBuilder);
		ParseInt(dictionary,"m3_lv",ref target.m3_lv, ref stringBuilder);
		ParseInt(dictionary,"btl_finish",ref target.btl_finish, ref stringBuilder);
		ParseInt(dictionary,"btl_mind",ref target.btl_mind, ref stringBuilder);
		ParseByte(dictionary,"cstm_hp",ref target.cstm_hp, ref stringBuilder);
		ParseByte(dictionary,"cstm_atk",ref target.cstm_atk, ref stringBuilder);
		ParseByte(dictionary,"cstm_def",ref target.cstm_def, ref stringBuilder);
		ParseByte(dictionary,"cstm_agi",ref target.cstm_agi, ref stringBuilder);
		ParseInt(dictionary,"bns1",ref target.bns1, ref stringBuilder);
		ParseInt(dictionary,"bns2",ref target.bns2, ref stringBuilder);
		ParseInt(dictionary,"bns3",ref target.bns3, ref stringBuilder);
		ParseInt(dictionary,"team",ref target.team, ref stringBuilder);
		ParseInt(dictionary,"p_chip_bid",ref target.p_chip_bid, ref stringBuilder);
		ParseInt(dictionary,"pc_personalize_id",ref target.pc_personalize_id, ref stringBuilder);
		// image and live2d are the only string fields of the card.
		ParseString(dictionary,"image",ref target.image, ref stringBuilder);
		ParseString(dictionary,"live2d",ref target.live2d, ref stringBuilder);
		ParseByte(dictionary,"u1_flg",ref target.u1_flg, ref stringBuilder);
		ParseByte(dictionary,"u2_flg",ref target.u2_flg, ref stringBuilder);
		ParseByte(dictionary,"u3_flg",ref target.u3_flg, ref stringBuilder);
		ParseByte(dictionary,"u4_flg",ref target.u4_flg, ref stringBuilder);
		ParseByte(dictionary,"title_bonus",ref target.title_bonus, ref stringBuilder);
		ParseInt(dictionary,"skl_omega",ref target.skl_omega, ref stringBuilder);
		ParseInt(dictionary,"skl_xomega",ref target.skl_xomega, ref stringBuilder);
	}
	/// <summary>
	/// Fills target from the nested dictionary stored under stName. For example, with stName "card"
	/// and no such key, target keeps its previous value and the builder gains the line "convert
	/// error card".
	/// </summary>
	public static void ParseStruct_SSvGekitaiCard(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiCard target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			// A fresh instance replaces the caller's value before any field is read, so the record
			// the caller held before is not reused.
			target = new SSvGekitaiCard();
			// The direct cast throws InvalidCastException if the value under stName is anything
			// other than a Dictionary<string, object>, such as a list or a number.
			Dictionary<string, object> tdic = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvGekitaiCard_Core(tdic, ref target, ref stringBuilder);
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	/// <summary>
	/// Builds an array with one record per element of the list under stName, in list order. An
	/// empty list yields a zero-length array rather than null, and a missing key leaves target as
	/// it was.
	/// </summary>
	public static void ParseStructArray_SSvGekitaiCard(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiCard[] target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			// The value must be a List<object>; if it is null, the cast succeeds but arr.Count on
			// the next line throws NullReferenceException.
			List<object> arr = (List<object>)dictionary[stName];
			// The array is sized from arr.Count before the loop, so a list of 3 dictionaries gives
			// indices 0 to 2, and i ends at 3.
			target = new SSvGekitaiCard[arr.Count];
			int i = 0;
			foreach (object obj in arr)
			{
				// Each slot gets a new record before it is passed by ref, so the _Core routine
				// writes straight into the array element.
				target[i] = new SSvGekitaiCard();
				// An element that is not a Dictionary<string, object> throws here. Because target
				// was already assigned above, the caller is left with a partly filled array whose
				// later slots keep their default value.
				Dictionary<string, object> tdic = (Dictionary<string, object>)obj;
				ParseStruct_SSvGekitaiCard_Core(tdic, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	/// <summary>
	/// Builds a jagged array from a list of lists, and each row keeps its own length. For example,
	/// [[a, b], [c]] gives target[0].Length 2 and target[1].Length 1, and an empty inner list gives
	/// a zero-length row.
	/// </summary>
	public static void ParseStructArrayArray_SSvGekitaiCard(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiCard[][] target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			List<object> arr = (List<object>)dictionary[stName];
			target = new SSvGekitaiCard[arr.Count][];
			int i = 0;
			// Declaring the loop variable as List<object> makes foreach cast each outer element,
			// so an element that is not a list throws InvalidCastException.
			foreach (List<object> arr2 in arr)
			{
				target[i] = new SSvGekitaiCard[arr2.Count];
				// j restarts at 0 for every row, while i counts rows and is advanced only after
				// the inner loop ends.
				int j = 0;
				foreach (object obj in arr2)
				{
					target[i][j] = new SSvGekitaiCard();
					Dictionary<string, object> tdic = (Dictionary<string, object>)obj;
					ParseStruct_SSvGekitaiCard_Core(tdic, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	/// <summary>
	/// Reads the three keys of one chat room entry: chan and user_num as ints and title as a
	/// string.
	/// </summary>
	private static void ParseStruct_SSvChatRoomList_Core(Dictionary<string, object> dictionary, ref SSvChatRoomList target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary,"chan",ref target.chan, ref stringBuilder);
		ParseInt(dictionary,"user_num",ref target.user_num, ref stringBuilder);
		ParseString(dictionary,"title",ref target.title, ref stringBuilder);
	}
	/// <summary>
	/// Follows the same flow as the card wrapper. A missing key only appends "convert error " plus
	/// stName, for example "convert error rooms", and target is left untouched.
	/// </summary>
	public static void ParseStruct_SSvChatRoomList(Dictionary<string, object> dictionary, string stName, ref SSvChatRoomList target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			target = new SSvChatRoomList();
			Dictionary<string, object> tdic = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvChatRoomList_Core(tdic, ref target, ref stringBuilder);
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	/// <summary>
	/// Creates one record per list element. The cast rules are the same as for the card array, and
	/// every _Core call made here writes into the same stringBuilder.
	/// </summary>
	public static void ParseStructArray_SSvChatRoomList(Dictionary<string, object> dictionary, string stName, ref SSvChatRoomList[] target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			List<object> arr = (List<object>)dictionary[stName];
			target = new SSvChatRoomList[arr.Count];
			int i = 0;
			foreach (object obj in arr)
			{
				target[i] = new SSvChatRoomList();
				Dictionary<string, object> tdic = (Dictionary<string, object>)obj;
				ParseStruct_SSvChatRoomList_Core(tdic, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	public static void ParseStructArrayArray_SSvChatRoomList(Dictionary<string, object> dictionary, string stName, ref SSvChatRoomList[][] target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			List<object> arr = (List<object>)dictionary[stName];
			target = new SSvChatRoomList[arr.Count][];
			int i = 0;
			foreach (List<object> arr2 in arr)
			{
				target[i] = new SSvChatRoomList[arr2.Count];
				int j = 0;
				foreach (object obj in arr2)
				{
					target[i][j] = new SSvChatRoomList();
					Dictionary<string, object> tdic = (Dictionary<string, object>)obj;
					ParseStruct_SSvChatRoomList_Core(tdic, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	/// <summary>
	/// The block-list entry holds a single field, so each record costs one ParseInt call on its
	/// dictionary.
	/// </summary>
	private static void ParseStruct_SSvChatBlackList_Core(Dictionary<string, object> dictionary, ref SSvChatBlackList target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary,"user_id",ref target.user_id, ref stringBuilder);
	}
	/// <summary>
	/// Even with one field, a new instance is created before parsing, so on success target never
	/// keeps the caller's earlier user_id.
	/// </summary>
	public static void ParseStruct_SSvChatBlackList(Dictionary<string, object> dictionary, string stName, ref SSvChatBlackList target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			target = new SSvChatBlackList();
			Dictionary<string, object> tdic = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvChatBlackList_Core(tdic, ref target, ref stringBuilder);
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	public static void ParseStructArray_SSvChatBlackList(Dictionary<string, object> dictionary, string stName, ref SSvChatBlackList[] target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			List<object> arr = (List<object>)dictionary[stName];
			target = new SSvChatBlackList[arr.Count];
			int i = 0;
			foreach (object obj in arr)
			{
				target[i] = new SSvChatBlackList();
				Dictionary<string, object> tdic = (Dictionary<string, object>)obj;
				ParseStruct_SSvChatBlackList_Core(tdic, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	/// <summary>
	/// Each inner list becomes one row. Rows may be empty, and an empty outer list gives a
	/// zero-length target.
	/// </summary>
	public static void ParseStructArrayArray_SSvChatBlackList(Dictionary<string, object> dictionary, string stName, ref SSvChatBlackList[][] target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			List<object> arr = (List<object>)dictionary[stName];
			target = new SSvChatBlackList[arr.Count][];
			int i = 0;
			foreach (List<object> arr2 in arr)
			{
				target[i] = new SSvChatBlackList[arr2.Count];
				int j = 0;
				foreach (object obj in arr2)
				{
					target[i][j] = new SSvChatBlackList();
					Dictionary<string, object> tdic = (Dictionary<string, object>)obj;
					ParseStruct_SSvChatBlackList_Core(tdic, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	/// <summary>
	/// uid and msg_ts go through ParseLong while user_id goes through ParseInt, so these fields
	/// have different declared types and must keep their matching helper.
	/// </summary>
	private static void ParseStruct_SSvChatList_Core(Dictionary<string, object> dictionary, ref SSvChatList target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary,"uid",ref target.uid, ref stringBuilder);
		ParseString(dictionary,"cat",ref target.cat, ref stringBuilder);
		ParseInt(dictionary,"user_id",ref target.user_id, ref stringBuilder);
		ParseString(dictionary,"user",ref target.user, ref stringBuilder);
		ParseString(dictionary,"msg",ref target.msg, ref stringBuilder);
		ParseLong(dictionary,"msg_ts",ref target.msg_ts, ref stringBuilder);
		ParseInt(dictionary,"msg_type",ref target.msg_type, ref stringBuilder);
	}
	/// <summary>
	/// Wraps the chat list _Core for a single record stored under stName; a non-dictionary value
	/// throws at the cast.
	/// </summary>
	public static void ParseStruct_SSvChatList(Dictionary<string, object> dictionary, string stName, ref SSvChatList target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			target = new SSvChatList();
			Dictionary<string, object> tdic = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvChatList_Core(tdic, ref target, ref stringBuilder);
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	/// <summary>
	/// List order is kept: the element at list position k lands in target[k].
	/// </summary>
	public static void ParseStructArray_SSvChatList(Dictionary<string, object> dictionary, string stName, ref SSvChatList[] target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			List<object> arr = (List<object>)dictionary[stName];
			target = new SSvChatList[arr.Count];
			int i = 0;
			foreach (object obj in arr)
			{
				target[i] = new SSvChatList();
				Dictionary<string, object> tdic = (Dictionary<string, object>)obj;
				ParseStruct_SSvChatList_Core(tdic, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	/// <summary>
	/// Rows and columns follow the nested list order, so target[i][j] comes from the j-th
	/// dictionary of the i-th inner list.
	/// </summary>
	public static void ParseStructArrayArray_SSvChatList(Dictionary<string, object> dictionary, string stName, ref SSvChatList[][] target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			List<object> arr = (List<object>)dictionary[stName];
			target = new SSvChatList[arr.Count][];
			int i = 0;
			foreach (List<object> arr2 in arr)
			{
				target[i] = new SSvChatList[arr2.Count];
				int j = 0;
				foreach (object obj in arr2)
				{
					target[i][j] = new SSvChatList();
					Dictionary<string, object> tdic = (Dictionary<string, object>)obj;
					ParseStruct_SSvChatList_Core(tdic, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	/// <summary>
	/// Reads subject, message and linkurl, all as strings; this record has no numeric fields.
	/// </summary>
	private static void ParseStruct_SSvNotice_Core(Dictionary<string, object> dictionary, ref SSvNotice target, ref StringBuilder stringBuilder)
	{
		ParseString(dictionary,"subject",ref target.subject, ref stringBuilder);
		ParseString(dictionary,"message",ref target.message, ref stringBuilder);
		ParseString(dictionary,"linkurl",ref target.linkurl, ref stringBuilder);
	}
	/// <summary>
	/// The notice dictionary is read from under stName, and on success the caller's previous notice
	/// is replaced by a new instance.
	/// </summary>
	public static void ParseStruct_SSvNotice(Dictionary<string, object> dictionary, string stName, ref SSvNotice target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			target = new SSvNotice();
			Dictionary<string, object> tdic = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvNotice_Core(tdic, ref target, ref stringBuilder);
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	public static void ParseStructArray_SSvNotice(Dictionary<string, object> dictionary, string stName, ref SSvNotice[] target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			List<object> arr = (List<object>)dictionary[stName];
			target = new SSvNotice[arr.Count];
			int i = 0;
			foreach (object obj in arr)
			{
				target[i] = new SSvNotice();
				Dictionary<string, object> tdic = (Dictionary<string, object>)obj;
				ParseStruct_SSvNotice_Core(tdic, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	public static void ParseStructArrayArray_SSvNotice(Dictionary<string, object> dictionary, string stName, ref SSvNotice[][] target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			List<object> arr = (List<object>)dictionary[stName];
			target = new SSvNotice[arr.Count][];
			int i = 0;
			foreach (List<object> arr2 in arr)
			{
				target[i] = new SSvNotice[arr2.Count];
				int j = 0;
				foreach (object obj in arr2)
				{
					target[i][j] = new SSvNotice();
					Dictionary<string, object> tdic = (Dictionary<string, object>)obj;
					ParseStruct_SSvNotice_Core(tdic, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	/// <summary>
	/// Reads the same idx, p_type, p_id and p_num keys as the prize _Core below, plus id and name.
	/// The two routines are separate, so a key added to one is not picked up by the other.
	/// </summary>
	private static void ParseStruct_SSvPrizepack_Core(Dictionary<string, object> dictionary, ref SSvPrizepack target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary,"id",ref target.id, ref stringBuilder);
		ParseInt(dictionary,"idx",ref target.idx, ref stringBuilder);
		ParseInt(dictionary,"p_type",ref target.p_type, ref stringBuilder);
		ParseInt(dictionary,"p_id",ref target.p_id, ref stringBuilder);
		ParseInt(dictionary,"p_num",ref target.p_num, ref stringBuilder);
		ParseString(dictionary,"name",ref target.name, ref stringBuilder);
	}
	public static void ParseStruct_SSvPrizepack(Dictionary<string, object> dictionary, string stName, ref SSvPrizepack target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			target = new SSvPrizepack();
			Dictionary<string, object> tdic = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvPrizepack_Core(tdic, ref target, ref stringBuilder);
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	/// <summary>
	/// The resulting array has exactly as many prize packs as the list under stName has elements,
	/// in the same order.
	/// </summary>
	public static void ParseStructArray_SSvPrizepack(Dictionary<string, object> dictionary, string stName, ref SSvPrizepack[] target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			List<object> arr = (List<object>)dictionary[stName];
			target = new SSvPrizepack[arr.Count];
			int i = 0;
			foreach (object obj in arr)
			{
				target[i] = new SSvPrizepack();
				Dictionary<string, object> tdic = (Dictionary<string, object>)obj;
				ParseStruct_SSvPrizepack_Core(tdic, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	public static void ParseStructArrayArray_SSvPrizepack(Dictionary<string, object> dictionary, string stName, ref SSvPrizepack[][] target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			List<object> arr = (List<object>)dictionary[stName];
			target = new SSvPrizepack[arr.Count][];
			int i = 0;
			foreach (List<object> arr2 in arr)
			{
				target[i] = new SSvPrizepack[arr2.Count];
				int j = 0;
				foreach (object obj in arr2)
				{
					target[i][j] = new SSvPrizepack();
					Dictionary<string, object> tdic = (Dictionary<string, object>)obj;
					ParseStruct_SSvPrizepack_Core(tdic, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	/// <summary>
	/// Reads four int keys only. They match a subset of the prize-pack keys but are copied
	/// independently of that routine.
	/// </summary>
	private static void ParseStruct_SSvPrize_Core(Dictionary<string, object> dictionary, ref SSvPrize target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary,"idx",ref target.idx, ref stringBuilder);
		ParseInt(dictionary,"p_type",ref target.p_type, ref stringBuilder);
		ParseInt(dictionary,"p_id",ref target.p_id, ref stringBuilder);
		ParseInt(dictionary,"p_num",ref target.p_num, ref stringBuilder);
	}
	public static void ParseStruct_SSvPrize(Dictionary<string, object> dictionary, string stName, ref SSvPrize target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			target = new SSvPrize();
			Dictionary<string, object> tdic = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvPrize_Core(tdic, ref target, ref stringBuilder);
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	public static void ParseStructArray_SSvPrize(Dictionary<string, object> dictionary, string stName, ref SSvPrize[] target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			List<object> arr = (List<object>)dictionary[stName];
			target = new SSvPrize[arr.Count];
			int i = 0;
			foreach (object obj in arr)
			{
				target[i] = new SSvPrize();
				Dictionary<string, object> tdic = (Dictionary<string, object>)obj;
				ParseStruct_SSvPrize_Core(tdic, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	/// <summary>
	/// A list of lists of prize dictionaries becomes a jagged array whose row lengths follow the
	/// inner list sizes.
	/// </summary>
	public static void ParseStructArrayArray_SSvPrize(Dictionary<string, object> dictionary, string stName, ref SSvPrize[][] target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			List<object> arr = (List<object>)dictionary[stName];
			target = new SSvPrize[arr.Count][];
			int i = 0;
			foreach (List<object> arr2 in arr)
			{
				target[i] = new SSvPrize[arr2.Count];
				int j = 0;
				foreach (object obj in arr2)
				{
					target[i][j] = new SSvPrize();
					Dictionary<string, object> tdic = (Dictionary<string, object>)obj;
					ParseStruct_SSvPrize_Core(tdic, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	/// <summary>
	/// Each key holds a list that is read through the matching array helper, one helper per element
	/// type: int, byte, float and string.
	/// </summary>
	private static void ParseStruct_SSvUnitBaseData2_Core(Dictionary<string, object> dictionary, ref SSvUnitBaseData2 target, ref StringBuilder stringBuilder)
	{
		ParseIntArray(dictionary,"i",ref target.i, ref stringBuilder);
		ParseByteArray(dictionary,"b",ref target.b, ref stringBuilder);
		ParseFloatArray(dictionary,"f",ref target.f, ref stringBuilder);
		ParseStringArray(dictionary,"s",ref target.s, ref stringBuilder);
	}
	/// <summary>
	/// Expects the value under stName to be a dictionary. The _Core routine then looks up its four
	/// array keys inside that dictionary.
	/// </summary>
	public static void ParseStruct_SSvUnitBaseData2(Dictionary<string, object> dictionary, string stName, ref SSvUnitBaseData2 target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			target = new SSvUnitBaseData2();
			Dictionary<string, object> tdic = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvUnitBaseData2_Core(tdic, ref target, ref stringBuilder);
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	/// <summary>
	/// Each list element becomes one record whose four arrays are parsed by the same _Core routine.
	/// </summary>
	public static void ParseStructArray_SSvUnitBaseData2(Dictionary<string, object> dictionary, string stName, ref SSvUnitBaseData2[] target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			List<object> arr = (List<object>)dictionary[stName];
			target = new SSvUnitBaseData2[arr.Count];
			int i = 0;
			foreach (object obj in arr)
			{
				target[i] = new SSvUnitBaseData2();
				Dictionary<string, object> tdic = (Dictionary<string, object>)obj;
				ParseStruct_SSvUnitBaseData2_Core(tdic, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
	/// <summary>
	/// As in the other array-of-arrays wrappers, the outer array is assigned before the loop. A
	/// cast failure in a later row therefore leaves the earlier rows filled and the remaining outer
	/// slots null.
	/// </summary>
	public static void ParseStructArrayArray_SSvUnitBaseData2(Dictionary<string, object> dictionary, string stName, ref SSvUnitBaseData2[][] target, ref StringBuilder stringBuilder) {
		if(dictionary.ContainsKey(stName))
		{
			List<object> arr = (List<object>)dictionary[stName];
			target = new SSvUnitBaseData2[arr.Count][];
			int i = 0;
			foreach (List<object> arr2 in arr)
			{
				target[i] = new SSvUnitBaseData2[arr2.Count];
				int j = 0;
				foreach (object obj in arr2)
				{
					target[i][j] = new SSvUnitBaseData2();
					Dictionary<string, object> tdic = (Dictionary<string, object>)obj;
					ParseStruct_SSvUnitBaseData2_Core(tdic, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else{ stringBuilder.AppendLine("convert error "+stName); }
	}
}
