/*
 * Converts parsed response data, held as nested Dictionary<string, object> and List<object>
 * values, into instances and arrays of the arena log, arena reward, defeat, campaign group, unit
 * party and card types. Each type has a private Core method that copies its fields by key. Each
 * type also has public wrappers for a single object, a flat array and a jagged array; these look
 * up the named key, cast its value and pass each element to Core. Nested fields go back through
 * the same kind of wrapper, so a party or log entry is filled by calls that walk down the tree.
 * One StringBuilder is passed by reference through every call and collects a "convert error" line
 * for each absent key, and the wrapper that finds a key missing leaves its target untouched.
 */
using System.Collections.Generic;
using System.Text;
public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Fills a jagged array from a list of lists. A value shaped [[a, b], [c]] gives an outer array
	/// of length 2, with target[0] of length 2 and target[1] of length 1, and each element is
	/// filled by the Core reader in list order.
	/// </summary>
	public static void ParseStructArrayArray_SSvArenaRewardList(Dictionary<string,object> dictionary, string stName, ref SSvArenaRewardList[][] target, ref StringBuilder stringBuilder)
	{
		// Only the key's presence is checked. A key whose value is null passes this test, the cast
		// below yields null, and the Count read then throws NullReferenceException.
		if (dictionary.ContainsKey(stName))
		{
			List<object> oList = (List<object>)dictionary[stName];
			// The caller's reference is replaced before any element is parsed. If a cast fails
			// partway, the caller is left holding a partly filled array whose later rows are still
			// null.
			target = new SSvArenaRewardList[oList.Count][];
			int i=0;
			// The foreach casts each outer element to List<object>, so an element of any other
			// type throws InvalidCastException rather than being skipped.
			foreach (List<object> o1 in oList)
			{
				target[i] = new SSvArenaRewardList[o1.Count];
				int j=0;
				foreach (object o2 in o1)
				{
					// Each slot gets a fresh instance before Core writes its fields, so no values
					// from another element carry over.
					target[i][j] = new SSvArenaRewardList();
					Dictionary<string, object> oDictionary = (Dictionary<string, object>)o2;
					// Passing target[i][j] by ref lets Core write straight into the array slot
					// instead of into a separate copy that would then need storing.
					ParseStruct_SSvArenaRewardList_Core(oDictionary, ref target[i][j], ref stringBuilder);
					// The j and i counters advance only after a parse returns, which keeps each
					// array position equal to its list position.
					++j;
				}
				++i;
			}
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Reads the rookie reward fields by their wire keys. The pp_list value goes through the
	/// SSvRewardPrize array reader, which checks its own key and, if the key is absent, adds its
	/// own "convert error pp_list" line to the shared builder.
	/// </summary>
	private static void ParseStruct_SSvArenaRookieRewardList_Core(Dictionary<string,object> dictionary, ref SSvArenaRookieRewardList target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "arena_rank", ref target.arena_rank, ref stringBuilder);
		ParseInt(dictionary, "win_border", ref target.win_border, ref stringBuilder);
		ParseInt(dictionary, "win_num", ref target.win_num, ref stringBuilder);
		ParseString(dictionary, "msg", ref target.msg, ref stringBuilder);
		ParseStructArray_SSvRewardPrize(dictionary, "pp_list", ref target.pp_list, ref stringBuilder);
	}
	/// <summary>
	/// Single-object wrapper. When the key is present, the target is replaced by a new instance and
	/// filled. When it is absent, the target keeps whatever the caller passed in and one error line
	/// names the key.
	/// </summary>
	public static void ParseStruct_SSvArenaRookieRewardList(Dictionary<string,object> dictionary, string stName, ref SSvArenaRookieRewardList target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvArenaRookieRewardList();
			// The value must be a Dictionary<string, object>; any other type throws
			// InvalidCastException here, before Core runs.
			Dictionary<string, object> o = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvArenaRookieRewardList_Core(o, ref target, ref stringBuilder);
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Flat-array wrapper. An empty list yields a zero-length array rather than null, and a list of
	/// three dictionaries yields target[0] to target[2] in the same order.
	/// </summary>
	public static void ParseStructArray_SSvArenaRookieRewardList(Dictionary<string,object> dictionary, string stName, ref SSvArenaRookieRewardList[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> oList = (List<object>)dictionary[stName];
			target = new SSvArenaRookieRewardList[oList.Count];
			int i=0;
			// Elements are taken as object and cast one at a time below, so a non-dictionary
			// element throws at that cast after the earlier slots have already been filled.
			foreach (object o in oList)
			{
				target[i] = new SSvArenaRookieRewardList();
				Dictionary<string, object> oDictionary = (Dictionary<string, object>)o;
				ParseStruct_SSvArenaRookieRewardList_Core(oDictionary, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Follows the same jagged pattern as the reward list reader, built on the rookie reward Core.
	/// An empty inner list gives an empty row, not a null one.
	/// </summary>
	public static void ParseStructArrayArray_SSvArenaRookieRewardList(Dictionary<string,object> dictionary, string stName, ref SSvArenaRookieRewardList[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> oList = (List<object>)dictionary[stName];
			target = new SSvArenaRookieRewardList[oList.Count][];
			int i=0;
			foreach (List<object> o1 in oList)
			{
				target[i] = new SSvArenaRookieRewardList[o1.Count];
				int j=0;
				foreach (object o2 in o1)
				{
					target[i][j] = new SSvArenaRookieRewardList();
					Dictionary<string, object> oDictionary = (Dictionary<string, object>)o2;
					ParseStruct_SSvArenaRookieRewardList_Core(oDictionary, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Prize entries have no nested parts, so parsing an entry ends after three integer reads by
	/// key.
	/// </summary>
	private static void ParseStruct_SSvArenaRewardPrize_Core(Dictionary<string,object> dictionary, ref SSvArenaRewardPrize target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "prize_type", ref target.prize_type, ref stringBuilder);
		ParseInt(dictionary, "prize_id", ref target.prize_id, ref stringBuilder);
		ParseInt(dictionary, "prize_num", ref target.prize_num, ref stringBuilder);
	}
	/// <summary>
	/// Single prize wrapper. Callers that need a list of prizes use the array readers below, which
	/// share this Core.
	/// </summary>
	public static void ParseStruct_SSvArenaRewardPrize(Dictionary<string,object> dictionary, string stName, ref SSvArenaRewardPrize target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvArenaRewardPrize();
			Dictionary<string, object> o = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvArenaRewardPrize_Core(o, ref target, ref stringBuilder);
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	public static void ParseStructArray_SSvArenaRewardPrize(Dictionary<string,object> dictionary, string stName, ref SSvArenaRewardPrize[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// The value at stName must be a List<object>, the same shape the jagged readers expect
			// at their outer level.
			List<object> oList = (List<object>)dictionary[stName];
			target = new SSvArenaRewardPrize[oList.Count];
			int i=0;
			foreach (object o in oList)
			{
				target[i] = new SSvArenaRewardPrize();
				Dictionary<string, object> oDictionary = (Dictionary<string, object>)o;
				ParseStruct_SSvArenaRewardPrize_Core(oDictionary, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// A two-level prize grid, where each row's length comes from its own inner list, so rows may
	/// differ in length.
	/// </summary>
	public static void ParseStructArrayArray_SSvArenaRewardPrize(Dictionary<string,object> dictionary, string stName, ref SSvArenaRewardPrize[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> oList = (List<object>)dictionary[stName];
			target = new SSvArenaRewardPrize[oList.Count][];
			int i=0;
			foreach (List<object> o1 in oList)
			{
				target[i] = new SSvArenaRewardPrize[o1.Count];
				int j=0;
				foreach (object o2 in o1)
				{
					target[i][j] = new SSvArenaRewardPrize();
					Dictionary<string, object> oDictionary = (Dictionary<string, object>)o2;
					ParseStruct_SSvArenaRewardPrize_Core(oDictionary, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Log entries mix value widths: logid is read with ParseLong while user_id and uid use
	/// ParseInt. The reader chosen for each key must match the field's declared type, or the ref
	/// argument will not compile.
	/// </summary>
	private static void ParseStruct_SSvArenaLogList_Core(Dictionary<string,object> dictionary, ref SSvArenaLogList target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "logid", ref target.logid, ref stringBuilder);
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "uid", ref target.uid, ref stringBuilder);
		ParseInt(dictionary, "pc_bid", ref target.pc_bid, ref stringBuilder);
		ParseInt(dictionary, "pc_personalize_id", ref target.pc_personalize_id, ref stringBuilder);
		ParseInt(dictionary, "lb", ref target.lb, ref stringBuilder);
		ParseInt(dictionary, "fcb", ref target.fcb, ref stringBuilder);
		ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
		ParseInt(dictionary, "win_pt", ref target.win_pt, ref stringBuilder);
		ParseInt(dictionary, "rslt", ref target.rslt, ref stringBuilder);
		ParseInt(dictionary, "reve", ref target.reve, ref stringBuilder);
		ParseInt(dictionary, "medal", ref target.medal, ref stringBuilder);
		ParseInt(dictionary, "bonus", ref target.bonus, ref stringBuilder);
		ParseString(dictionary, "ts", ref target.ts, ref stringBuilder);
		ParseInt(dictionary, "skl_omega", ref target.skl_omega, ref stringBuilder);
		ParseInt(dictionary, "skl_xomega", ref target.skl_xomega, ref stringBuilder);
		// The emblem list is a nested array read through its own wrapper. If it is absent, that
		// wrapper logs "convert error emblem" on the same builder, and the fields read above are
		// unaffected.
		ParseStructArray_SSvEmblemList(dictionary, "emblem", ref target.emblem, ref stringBuilder);
	}
	/// <summary>
	/// Wraps one log entry; a missing key leaves the caller's target as it was.
	/// </summary>
	public static void ParseStruct_SSvArenaLogList(Dictionary<string,object> dictionary, string stName, ref SSvArenaLogList target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvArenaLogList();
			Dictionary<string, object> o = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvArenaLogList_Core(o, ref target, ref stringBuilder);
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Builds the log array in list order, so the first dictionary in the list becomes target[0].
	/// </summary>
	public static void ParseStructArray_SSvArenaLogList(Dictionary<string,object> dictionary, string stName, ref SSvArenaLogList[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> oList = (List<object>)dictionary[stName];
			target = new SSvArenaLogList[oList.Count];
			int i=0;
			foreach (object o in oList)
			{
				target[i] = new SSvArenaLogList();
				Dictionary<string, object> oDictionary = (Dictionary<string, object>)o;
				ParseStruct_SSvArenaLogList_Core(oDictionary, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Jagged log reader; each row is sized from its own inner list before its elements are filled.
	/// </summary>
	public static void ParseStructArrayArray_SSvArenaLogList(Dictionary<string,object> dictionary, string stName, ref SSvArenaLogList[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> oList = (List<object>)dictionary[stName];
			target = new SSvArenaLogList[oList.Count][];
			int i=0;
			foreach (List<object> o1 in oList)
			{
				target[i] = new SSvArenaLogList[o1.Count];
				int j=0;
				foreach (object o2 in o1)
				{
					target[i][j] = new SSvArenaLogList();
					Dictionary<string, object> oDictionary = (Dictionary<string, object>)o2;
					ParseStruct_SSvArenaLogList_Core(oDictionary, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Defeat info reads def_uid and atk_uid with ParseLong, unlike the ParseInt uid of log
	/// entries, so these readers must stay matched to long fields.
	/// </summary>
	private static void ParseStruct_SSvArenaDefeatInfo_Core(Dictionary<string,object> dictionary, ref SSvArenaDefeatInfo target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "turn", ref target.turn, ref stringBuilder);
		ParseLong(dictionary, "def_uid", ref target.def_uid, ref stringBuilder);
		ParseInt(dictionary, "def_dmg", ref target.def_dmg, ref stringBuilder);
		ParseLong(dictionary, "atk_uid", ref target.atk_uid, ref stringBuilder);
		ParseInt(dictionary, "atk_type", ref target.atk_type, ref stringBuilder);
		ParseInt(dictionary, "atk_id", ref target.atk_id, ref stringBuilder);
	}
	/// <summary>
	/// Single defeat record; the target is replaced only when the key exists.
	/// </summary>
	public static void ParseStruct_SSvArenaDefeatInfo(Dictionary<string,object> dictionary, string stName, ref SSvArenaDefeatInfo target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvArenaDefeatInfo();
			Dictionary<string, object> o = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvArenaDefeatInfo_Core(o, ref target, ref stringBuilder);
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// One defeat record per list element, read in list order.
	/// </summary>
	public static void ParseStructArray_SSvArenaDefeatInfo(Dictionary<string,object> dictionary, string stName, ref SSvArenaDefeatInfo[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> oList = (List<object>)dictionary[stName];
			target = new SSvArenaDefeatInfo[oList.Count];
			int i=0;
			foreach (object o in oList)
			{
				target[i] = new SSvArenaDefeatInfo();
				Dictionary<string, object> oDictionary = (Dictionary<string, object>)o;
				ParseStruct_SSvArenaDefeatInfo_Core(oDictionary, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Jagged defeat records, filled row by row in list order.
	/// </summary>
	public static void ParseStructArrayArray_SSvArenaDefeatInfo(Dictionary<string,object> dictionary, string stName, ref SSvArenaDefeatInfo[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> oList = (List<object>)dictionary[stName];
			target = new SSvArenaDefeatInfo[oList.Count][];
			int i=0;
			foreach (List<object> o1 in oList)
			{
				target[i] = new SSvArenaDefeatInfo[o1.Count];
				int j=0;
				foreach (object o2 in o1)
				{
					target[i][j] = new SSvArenaDefeatInfo();
					Dictionary<string, object> oDictionary = (Dictionary<string, object>)o2;
					ParseStruct_SSvArenaDefeatInfo_Core(oDictionary, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Detail log info stores win_pt and win_pt_add as separate integers; no sum or other derived
	/// value is computed here.
	/// </summary>
	private static void ParseStruct_SSvArenaDetailLogInfo_Core(Dictionary<string,object> dictionary, ref SSvArenaDetailLogInfo target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
		ParseInt(dictionary, "win_pt", ref target.win_pt, ref stringBuilder);
		ParseInt(dictionary, "win_pt_add", ref target.win_pt_add, ref stringBuilder);
	}
	/// <summary>
	/// Single detail entry; a missing key leaves the caller's target as it was.
	/// </summary>
	public static void ParseStruct_SSvArenaDetailLogInfo(Dictionary<string,object> dictionary, string stName, ref SSvArenaDetailLogInfo target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvArenaDetailLogInfo();
			Dictionary<string, object> o = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvArenaDetailLogInfo_Core(o, ref target, ref stringBuilder);
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Flat detail array; an empty list gives a zero-length array.
	/// </summary>
	public static void ParseStructArray_SSvArenaDetailLogInfo(Dictionary<string,object> dictionary, string stName, ref SSvArenaDetailLogInfo[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> oList = (List<object>)dictionary[stName];
			target = new SSvArenaDetailLogInfo[oList.Count];
			int i=0;
			foreach (object o in oList)
			{
				target[i] = new SSvArenaDetailLogInfo();
				Dictionary<string, object> oDictionary = (Dictionary<string, object>)o;
				ParseStruct_SSvArenaDetailLogInfo_Core(oDictionary, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Jagged detail array, filled row by row.
	/// </summary>
	public static void ParseStructArrayArray_SSvArenaDetailLogInfo(Dictionary<string,object> dictionary, string stName, ref SSvArenaDetailLogInfo[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> oList = (List<object>)dictionary[stName];
			target = new SSvArenaDetailLogInfo[oList.Count][];
			int i=0;
			foreach (List<object> o1 in oList)
			{
				target[i] = new SSvArenaDetailLogInfo[o1.Count];
				int j=0;
				foreach (object o2 in o1)
				{
					target[i][j] = new SSvArenaDetailLogInfo();
					Dictionary<string, object> oDictionary = (Dictionary<string, object>)o2;
					ParseStruct_SSvArenaDetailLogInfo_Core(oDictionary, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Campaign groups read start_ts, end_ts and end_remain_ts with ParseLong and store them as
	/// given; no timestamp is converted or compared here.
	/// </summary>
	private static void ParseStruct_SSvCampaignGroupList_Core(Dictionary<string,object> dictionary, ref SSvCampaignGroupList target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "g_id", ref target.g_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseString(dictionary, "detail", ref target.detail, ref stringBuilder);
		ParseLong(dictionary, "start_ts", ref target.start_ts, ref stringBuilder);
		ParseLong(dictionary, "end_ts", ref target.end_ts, ref stringBuilder);
		ParseLong(dictionary, "end_remain_ts", ref target.end_remain_ts, ref stringBuilder);
		ParseInt(dictionary, "tran", ref target.tran, ref stringBuilder);
		ParseString(dictionary, "image", ref target.image, ref stringBuilder);
	}
	/// <summary>
	/// Single campaign group; a missing key leaves the caller's target as it was.
	/// </summary>
	public static void ParseStruct_SSvCampaignGroupList(Dictionary<string,object> dictionary, string stName, ref SSvCampaignGroupList target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvCampaignGroupList();
			Dictionary<string, object> o = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvCampaignGroupList_Core(o, ref target, ref stringBuilder);
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Campaign groups are placed in the array in the order the list gives them; nothing here sorts
	/// them by start_ts or any other field.
	/// </summary>
	public static void ParseStructArray_SSvCampaignGroupList(Dictionary<string,object> dictionary, string stName, ref SSvCampaignGroupList[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> oList = (List<object>)dictionary[stName];
			target = new SSvCampaignGroupList[oList.Count];
			int i=0;
			foreach (object o in oList)
			{
				target[i] = new SSvCampaignGroupList();
				Dictionary<string, object> oDictionary = (Dictionary<string, object>)o;
				ParseStruct_SSvCampaignGroupList_Core(oDictionary, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Jagged campaign group array, filled row by row.
	/// </summary>
	public static void ParseStructArrayArray_SSvCampaignGroupList(Dictionary<string,object> dictionary, string stName, ref SSvCampaignGroupList[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> oList = (List<object>)dictionary[stName];
			target = new SSvCampaignGroupList[oList.Count][];
			int i=0;
			foreach (List<object> o1 in oList)
			{
				target[i] = new SSvCampaignGroupList[o1.Count];
				int j=0;
				foreach (object o2 in o1)
				{
					target[i][j] = new SSvCampaignGroupList();
					Dictionary<string, object> oDictionary = (Dictionary<string, object>)o2;
					ParseStruct_SSvCampaignGroupList_Core(oDictionary, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// A unit party is built from three nested readers: unit and sup as arrays and cap as a single
	/// object, each checking its own key. A party dictionary that lacks all three keys gets three
	/// convert error lines, while its id is still read.
	/// </summary>
	private static void ParseStruct_SSvUnitParty_Core(Dictionary<string,object> dictionary, ref SSvUnitParty target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseStructArray_SSvUnit(dictionary, "unit", ref target.unit, ref stringBuilder);
		ParseStruct_SSvCaptain(dictionary, "cap", ref target.cap, ref stringBuilder);
		ParseStructArray_SSvSupport(dictionary, "sup", ref target.sup, ref stringBuilder);
	}
	public static void ParseStruct_SSvUnitParty(Dictionary<string,object> dictionary, string stName, ref SSvUnitParty target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// Starting from a new instance means that nested fields whose keys are absent hold the
			// constructor's values, not those of the object the caller passed.
			target = new SSvUnitParty();
			Dictionary<string, object> o = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvUnitParty_Core(o, ref target, ref stringBuilder);
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Each party in the list is built through the same Core, so the nested unit, cap and sup reads
	/// happen once per party.
	/// </summary>
	public static void ParseStructArray_SSvUnitParty(Dictionary<string,object> dictionary, string stName, ref SSvUnitParty[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> oList = (List<object>)dictionary[stName];
			target = new SSvUnitParty[oList.Count];
			int i=0;
			foreach (object o in oList)
			{
				target[i] = new SSvUnitParty();
				Dictionary<string, object> oDictionary = (Dictionary<string, object>)o;
				ParseStruct_SSvUnitParty_Core(oDictionary, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Jagged party array. Every element triggers the three nested readers, so a missing key in
	/// several parties adds one error line per party.
	/// </summary>
	public static void ParseStructArrayArray_SSvUnitParty(Dictionary<string,object> dictionary, string stName, ref SSvUnitParty[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> oList = (List<object>)dictionary[stName];
			target = new SSvUnitParty[oList.Count][];
			int i=0;
			foreach (List<object> o1 in oList)
			{
				target[i] = new SSvUnitParty[o1.Count];
				int j=0;
				foreach (object o2 in o1)
				{
					target[i][j] = new SSvUnitParty();
					Dictionary<string, object> oDictionary = (Dictionary<string, object>)o2;
					ParseStruct_SSvUnitParty_Core(oDictionary, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Card reading mixes four readers: ParseLong for uniq_id, ParseByte for is_lock, limit and the
	/// cstm_ fields, ParseFloat for mov and mov2, and ParseInt for the rest. Each key string
	/// matches its field name, so adding a field means adding one matching call here.
	/// </summary>
	private static void ParseStruct_SSvCard_Core(Dictionary<string,object> dictionary, ref SSvCard target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "uniq_id", ref target.uniq_id, ref stringBuilder);
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ParseInt(dictionary, "bid", ref target.bid, ref stringBuilder);
		ParseByte(dictionary, "is_lock", ref target.is_lock, ref stringBuilder);
		ParseByte(dictionary, "limit", ref target.limit, ref stringBuilder);
		ParseInt(dictionary, "exp", ref target.exp, ref stringBuilder);
		ParseInt(dictionary, "lv", ref target.lv, ref stringBuilder);
		ParseInt(dictionary, "hp", ref target.hp, ref stringBuilder);
		ParseInt(dictionary, "atk", ref target.atk, ref stringBuilder);
		ParseInt(dictionary, "def", ref target.def, ref stringBuilder);
		ParseInt(dictionary, "agi", ref target.agi, ref stringBuilder);
		ParseFloat(dictionary, "mov", ref target.mov, ref stringBuilder);
		// The hp2 to mov2 group mirrors the hp to mov group under separate keys; the two sets are
		// stored side by side and never combined here.
		ParseInt(dictionary, "hp2", ref target.hp2, ref stringBuilder);
		ParseInt(dictionary, "atk2", ref target.atk2, ref stringBuilder);
		ParseInt(dictionary, "def2", ref target.def2, ref stringBuilder);
		ParseInt(dictionary, "agi2", ref target.agi2, ref stringBuilder);
		ParseFloat(dictionary, "mov2", ref target.mov2, ref stringBuilder);
		ParseInt(dictionary, "rec", ref target.rec, ref stringBuilder);
		// The total and total2 values are read as the server sends them; nothing here computes
		// them from the stat fields.
		ParseInt(dictionary, "total", ref target.total, ref stringBuilder);
		ParseInt(dictionary, "total2", ref target.total2, ref stringBuilder);
		ParseInt(dictionary, "f1_lv", ref target.f1_lv, ref stringBuilder);
		ParseInt(dictionary, "f2_lv", ref target.f2_lv, ref stringBuilder);
		ParseInt(dictionary, "f3_lv", ref target.f3_lv, ref stringBuilder);
		ParseInt(dictionary, "fa1_lv", ref target.fa1_lv, ref stringBuilder);
		ParseInt(dictionary, "fa2_lv", ref target.fa2_lv, ref stringBuilder);
		ParseInt(dictionary, "fa3_lv", ref target.fa3_lv, ref stringBuilder);
		ParseByte(dictionary, "cstm_hp", ref target.cstm_hp, ref stringBuilder);
		ParseByte(dictionary, "cstm_atk", ref target.cstm_atk, ref stringBuilder);
		ParseByte(dictionary, "cstm_def", ref target.cstm_def, ref stringBuilder);
		ParseByte(dictionary, "cstm_agi", ref target.cstm_agi, ref stringBuilder);
		ParseInt(dictionary, "bns1", ref target.bns1, ref stringBuilder);
		ParseInt(dictionary, "bns2", ref target.bns2, ref stringBuilder);
		ParseInt(dictionary, "bns3", ref target.bns3, ref stringBuilder);
		ParseInt(dictionary, "skl_lv", ref target.skl_lv, ref stringBuilder);
		ParseInt(dictionary, "team", ref target.team, ref stringBuilder);
		ParseInt(dictionary, "p_chip_uid", ref target.p_chip_uid, ref stringBuilder);
		ParseInt(dictionary, "p_chip_bid", ref target.p_chip_bid, ref stringBuilder);
		ParseInt(dictionary, "skl_omega", ref target.skl_omega, ref stringBuilder);
		ParseInt(dictionary, "skl_xomega", ref target.skl_xomega, ref stringBuilder);
	}
	/// <summary>
	/// Single card wrapper; a missing key leaves the caller's target as it was.
	/// </summary>
	public static void ParseStruct_SSvCard(Dictionary<string,object> dictionary, string stName, ref SSvCard target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvCard();
			Dictionary<string, object> o = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvCard_Core(o, ref target, ref stringBuilder);
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Follows the usual flat pattern: a list of two card dictionaries produces a length-2 array,
	/// with each card built by the Core method above.
	/// </summary>
	public static void ParseStructArray_SSvCard(Dictionary<string,object> dictionary, string stName, ref SSvCard[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> oList = (List<object>)dictionary[stName];
			target = new SSvCard[oList.Count];
			int i=0;
			foreach (object o in oList)
			{
				target[i] = new SSvCard();
				Dictionary<string, object> oDictionary = (Dictionary<string, object>)o;
				ParseStruct_SSvCard_Core(oDictionary, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
	/// <summary>
	/// Jagged card array. It keeps the same ordering and the same rule that the target is replaced
	/// first.
	/// </summary>
	public static void ParseStructArrayArray_SSvCard(Dictionary<string,object> dictionary, string stName, ref SSvCard[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> oList = (List<object>)dictionary[stName];
			target = new SSvCard[oList.Count][];
			int i=0;
			// Each outer element must itself be a List<object>, so a card dictionary placed
			// directly in the outer list throws InvalidCastException here.
			foreach (List<object> o1 in oList)
			{
				target[i] = new SSvCard[o1.Count];
				int j=0;
				foreach (object o2 in o1)
				{
					target[i][j] = new SSvCard();
					Dictionary<string, object> oDictionary = (Dictionary<string, object>)o2;
					// A card has no nested readers, so each call is a flat sequence of field reads
					// into the slot.
					ParseStruct_SSvCard_Core(oDictionary, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else { stringBuilder.AppendLine("convert error " + stName); }
	}
}
