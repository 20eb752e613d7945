/*
 * Turns the nested dictionaries and lists of a decoded server response into typed client objects
 * for raid rewards, raid battle stats and event data. Each type has a private Core method that
 * reads named keys from one dictionary into its fields. Public wrappers find a key in a parent
 * dictionary and build one object, a flat array or a jagged array, running Core for each element.
 * Some Core methods build nested objects by calling other wrappers with their own dictionary. One
 * StringBuilder passed by ref through every call collects the conversion errors.
 */
using System.Text;
using System.Collections.Generic;

/// <summary>
/// サーバーレスポンスから受け取るパラメーターをクライアント向けにConvert
/// 自動生成属したパーサーを配置
/// </summary>
public partial class ServerResponseParseHelper
{

	#region ステータス型
	/// <summary>
	/// Builds one SSvRaidRewardCommon from the dictionary stored under stName. If the key exists,
	/// target is replaced by a new instance and filled from that nested dictionary. If the key is
	/// absent, target keeps its old value and one error line is written. For example, stName
	/// "reward" with no such key adds "convert error reward". If the value is not a
	/// Dictionary&lt;string, object&gt;, the cast throws InvalidCastException, and nothing here
	/// catches it.
	/// </summary>
	public static void ParseStruct_SSvRaidRewardCommon(Dictionary<string, object> dictionary, string stName, ref SSvRaidRewardCommon target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// Replacing target before filling it means any field the Core step does not assign
			// ends up with the type's default value, not a value left over from the caller's
			// earlier object.
			target = new SSvRaidRewardCommon();
			// The hard cast holds the rule that a nested object arrives as Dictionary<string,
			// object>. A null value casts to null without an exception.
			Dictionary<string, object> _dictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvRaidRewardCommon_Core(_dictionary, ref target, ref stringBuilder);
		}
		else
		{
			// The message is the literal prefix followed by the missing key. It goes into the
			// shared builder next to errors from other fields, and parsing of the caller's
			// remaining keys goes on.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds a flat array with one element for each entry in the list under stName, in list order.
	/// An empty list gives a zero-length array, not null, and logs nothing. A missing key leaves
	/// target as it was, which may be null, and logs the key name.
	/// </summary>
	public static void ParseStructArray_SSvRaidRewardCommon(Dictionary<string, object> dictionary, string stName, ref SSvRaidRewardCommon[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// The value must be a List<object>. Any other type throws InvalidCastException here,
			// before target is touched.
			List<object> _list = (List<object>)dictionary[stName];
			// The array is sized from the list up front, so i can never pass the last index as
			// long as the loop walks this same list.
			target = new SSvRaidRewardCommon[_list.Count];
			int i = 0;
			// foreach gives no index, so i is the manual write position and goes up once per
			// element.
			foreach (var v in _list)
			{
				// Each slot gets a fresh instance before Core runs. Passing ref target[i] lets
				// Core write straight into that array slot.
				target[i] = new SSvRaidRewardCommon();
				// Every element must itself be a dictionary. For example, a list of three objects
				// gives target.Length 3, filled at indexes 0, 1 and 2.
				Dictionary<string, object> _dictionary = (Dictionary<string, object>)v;
				ParseStruct_SSvRaidRewardCommon_Core(_dictionary, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds a jagged array from a list of lists under stName. For example, [[a, b], []] gives
	/// target.Length 2, target[0].Length 2 and target[1].Length 0. Rows may differ in length
	/// because each row is sized from its own inner list.
	/// </summary>
	public static void ParseStructArrayArray_SSvRaidRewardCommon(Dictionary<string, object> dictionary, string stName, ref SSvRaidRewardCommon[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> _list = (List<object>)dictionary[stName];
			target = new SSvRaidRewardCommon[_list.Count][];
			int i = 0;
			// The typed loop variable casts each outer element to List<object>. An element of any
			// other type throws InvalidCastException partway through, leaving target partly
			// filled.
			foreach (List<object> innerList in _list)
			{
				// An empty inner list gives a zero-length row, not a null row.
				target[i] = new SSvRaidRewardCommon[innerList.Count];
				int j = 0;
				foreach (var v in innerList)
				{
					// j restarts at zero for each row. The element is created before Core so that
					// ref target[i][j] refers to a live slot.
					target[i][j] = new SSvRaidRewardCommon();
					Dictionary<string, object> _dictionary = (Dictionary<string, object>)v;
					ParseStruct_SSvRaidRewardCommon_Core(_dictionary, ref target[i][j], ref stringBuilder);
					++j;
				}
				// i goes up only after the whole inner row is filled, so rows line up with their
				// position in the outer list.
				++i;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	#endregion
	#region ステータス型
	/// <summary>
	/// Fills SSvRaidNotFriend from three keys of this one dictionary: two integers and a name
	/// string. Every Parse call reports into the same builder, so the order of the calls sets the
	/// order of any error lines.
	/// </summary>
	private static void ParseStruct_SSvRaidNotFriend_Core(Dictionary<string, object> dictionary, ref SSvRaidNotFriend target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "uid", ref target.uid, ref stringBuilder);
		ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
	}
	/// <summary>
	/// Same single-object pattern as the SSvRaidRewardCommon wrapper: replace and fill if the key
	/// is present, otherwise log "convert error " plus the key.
	/// </summary>
	public static void ParseStruct_SSvRaidNotFriend(Dictionary<string, object> dictionary, string stName, ref SSvRaidNotFriend target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvRaidNotFriend();
			Dictionary<string, object> _dictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvRaidNotFriend_Core(_dictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat-array form for SSvRaidNotFriend: one element per list entry, a zero-length array for an
	/// empty list, and target left unchanged when the key is absent.
	/// </summary>
	public static void ParseStructArray_SSvRaidNotFriend(Dictionary<string, object> dictionary, string stName, ref SSvRaidNotFriend[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> _list = (List<object>)dictionary[stName];
			target = new SSvRaidNotFriend[_list.Count];
			int i = 0;
			foreach (var v in _list)
			{
				target[i] = new SSvRaidNotFriend();
				Dictionary<string, object> _dictionary = (Dictionary<string, object>)v;
				ParseStruct_SSvRaidNotFriend_Core(_dictionary, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for SSvRaidNotFriend. Each inner list becomes one row sized to that list, and an
	/// outer element that is not a List&lt;object&gt; throws.
	/// </summary>
	public static void ParseStructArrayArray_SSvRaidNotFriend(Dictionary<string, object> dictionary, string stName, ref SSvRaidNotFriend[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> _list = (List<object>)dictionary[stName];
			target = new SSvRaidNotFriend[_list.Count][];
			int i = 0;
			foreach (List<object> innerList in _list)
			{
				target[i] = new SSvRaidNotFriend[innerList.Count];
				int j = 0;
				foreach (var v in innerList)
				{
					target[i][j] = new SSvRaidNotFriend();
					Dictionary<string, object> _dictionary = (Dictionary<string, object>)v;
					ParseStruct_SSvRaidNotFriend_Core(_dictionary, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	#endregion
	#region ステータス型
	/// <summary>
	/// Reads four stat fields with ParseFloat, not ParseInt. Because they are passed by ref, the
	/// struct fields must be exactly the type ParseFloat takes, and changing either side means
	/// changing the other.
	/// </summary>
	private static void ParseStruct_SSvRaidBattleParameter_Core(Dictionary<string, object> dictionary, ref SSvRaidBattleParameter target, ref StringBuilder stringBuilder)
	{
		ParseFloat(dictionary, "atk", ref target.atk, ref stringBuilder);
		ParseFloat(dictionary, "hp", ref target.hp, ref stringBuilder);
		ParseFloat(dictionary, "def", ref target.def, ref stringBuilder);
		ParseFloat(dictionary, "agi", ref target.agi, ref stringBuilder);
	}
	/// <summary>
	/// Single SSvRaidBattleParameter from the nested dictionary under stName. A missing key leaves
	/// target unchanged and logs the key.
	/// </summary>
	public static void ParseStruct_SSvRaidBattleParameter(Dictionary<string, object> dictionary, string stName, ref SSvRaidBattleParameter target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvRaidBattleParameter();
			Dictionary<string, object> _dictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvRaidBattleParameter_Core(_dictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat-array form. The length of the result equals the server list count, and a missing key
	/// leaves target unchanged.
	/// </summary>
	public static void ParseStructArray_SSvRaidBattleParameter(Dictionary<string, object> dictionary, string stName, ref SSvRaidBattleParameter[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> _list = (List<object>)dictionary[stName];
			target = new SSvRaidBattleParameter[_list.Count];
			int i = 0;
			foreach (var v in _list)
			{
				target[i] = new SSvRaidBattleParameter();
				Dictionary<string, object> _dictionary = (Dictionary<string, object>)v;
				ParseStruct_SSvRaidBattleParameter_Core(_dictionary, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form. Rows follow the inner lists one to one, including empty ones.
	/// </summary>
	public static void ParseStructArrayArray_SSvRaidBattleParameter(Dictionary<string, object> dictionary, string stName, ref SSvRaidBattleParameter[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> _list = (List<object>)dictionary[stName];
			target = new SSvRaidBattleParameter[_list.Count][];
			int i = 0;
			foreach (List<object> innerList in _list)
			{
				target[i] = new SSvRaidBattleParameter[innerList.Count];
				int j = 0;
				foreach (var v in innerList)
				{
					target[i][j] = new SSvRaidBattleParameter();
					Dictionary<string, object> _dictionary = (Dictionary<string, object>)v;
					ParseStruct_SSvRaidBattleParameter_Core(_dictionary, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	#endregion
	#region ステータス型
	/// <summary>
	/// Reads seven reward fields, all integers except the vparts_name string. The key set matches
	/// SSvGekitaiPointReward except that box_type stands where that type has pt.
	/// </summary>
	private static void ParseStruct_SSvRaidRewardRare_Core(Dictionary<string, object> dictionary, ref SSvRaidRewardRare target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "box_type", ref target.box_type, ref stringBuilder);
		ParseInt(dictionary, "prize_type", ref target.prize_type, ref stringBuilder);
		ParseInt(dictionary, "prize_id", ref target.prize_id, ref stringBuilder);
		ParseInt(dictionary, "prize_num", ref target.prize_num, ref stringBuilder);
		ParseString(dictionary, "vparts_name", ref target.vparts_name, ref stringBuilder);
		ParseInt(dictionary, "vparts_rarity", ref target.vparts_rarity, ref stringBuilder);
		ParseInt(dictionary, "vparts_equip", ref target.vparts_equip, ref stringBuilder);
	}
	/// <summary>
	/// Single SSvRaidRewardRare wrapper: replace and fill when the key is present, one error line
	/// when it is absent.
	/// </summary>
	public static void ParseStruct_SSvRaidRewardRare(Dictionary<string, object> dictionary, string stName, ref SSvRaidRewardRare target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvRaidRewardRare();
			Dictionary<string, object> _dictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvRaidRewardRare_Core(_dictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat-array form for SSvRaidRewardRare, indexed in server list order.
	/// </summary>
	public static void ParseStructArray_SSvRaidRewardRare(Dictionary<string, object> dictionary, string stName, ref SSvRaidRewardRare[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> _list = (List<object>)dictionary[stName];
			target = new SSvRaidRewardRare[_list.Count];
			int i = 0;
			foreach (var v in _list)
			{
				target[i] = new SSvRaidRewardRare();
				Dictionary<string, object> _dictionary = (Dictionary<string, object>)v;
				ParseStruct_SSvRaidRewardRare_Core(_dictionary, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for SSvRaidRewardRare, one row per inner list.
	/// </summary>
	public static void ParseStructArrayArray_SSvRaidRewardRare(Dictionary<string, object> dictionary, string stName, ref SSvRaidRewardRare[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> _list = (List<object>)dictionary[stName];
			target = new SSvRaidRewardRare[_list.Count][];
			int i = 0;
			foreach (List<object> innerList in _list)
			{
				target[i] = new SSvRaidRewardRare[innerList.Count];
				int j = 0;
				foreach (var v in innerList)
				{
					target[i][j] = new SSvRaidRewardRare();
					Dictionary<string, object> _dictionary = (Dictionary<string, object>)v;
					ParseStruct_SSvRaidRewardRare_Core(_dictionary, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	#endregion
	#region ステータス型
	/// <summary>
	/// Reads the event header: three integer ids, a string, and the term_st and term_en bounds
	/// through ParseLong. Those two fields must therefore be declared long to match the ref
	/// parameter.
	/// </summary>
	private static void ParseStruct_SSvGekitaiEvent_Core(Dictionary<string, object> dictionary, ref SSvGekitaiEvent target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "gekitai_id", ref target.gekitai_id, ref stringBuilder);
		ParseInt(dictionary, "pickup_unit_id", ref target.pickup_unit_id, ref stringBuilder);
		ParseInt(dictionary, "prologue_id", ref target.prologue_id, ref stringBuilder);
		ParseString(dictionary, "web_url", ref target.web_url, ref stringBuilder);
		ParseLong(dictionary, "term_st", ref target.term_st, ref stringBuilder);
		ParseLong(dictionary, "term_en", ref target.term_en, ref stringBuilder);
	}
	/// <summary>
	/// Single SSvGekitaiEvent wrapper. A missing key keeps the caller's previous value and logs the
	/// key name.
	/// </summary>
	public static void ParseStruct_SSvGekitaiEvent(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEvent target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvGekitaiEvent();
			Dictionary<string, object> _dictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvGekitaiEvent_Core(_dictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat-array form for SSvGekitaiEvent. An empty list yields a zero-length array.
	/// </summary>
	public static void ParseStructArray_SSvGekitaiEvent(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEvent[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> _list = (List<object>)dictionary[stName];
			target = new SSvGekitaiEvent[_list.Count];
			int i = 0;
			foreach (var v in _list)
			{
				target[i] = new SSvGekitaiEvent();
				Dictionary<string, object> _dictionary = (Dictionary<string, object>)v;
				ParseStruct_SSvGekitaiEvent_Core(_dictionary, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for SSvGekitaiEvent. Casts fail on any outer element that is not a
	/// List&lt;object&gt;.
	/// </summary>
	public static void ParseStructArrayArray_SSvGekitaiEvent(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEvent[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> _list = (List<object>)dictionary[stName];
			target = new SSvGekitaiEvent[_list.Count][];
			int i = 0;
			foreach (List<object> innerList in _list)
			{
				target[i] = new SSvGekitaiEvent[innerList.Count];
				int j = 0;
				foreach (var v in innerList)
				{
					target[i][j] = new SSvGekitaiEvent();
					Dictionary<string, object> _dictionary = (Dictionary<string, object>)v;
					ParseStruct_SSvGekitaiEvent_Core(_dictionary, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	#endregion
	#region ステータス型
	/// <summary>
	/// Reads sixteen fields of the event detail definition from one dictionary. Three are read as
	/// long (gauge_max, term_st and term_en), two as strings, and the rest as int. Each call names
	/// its key on its own, so reordering these lines changes only the order of the logged errors.
	/// </summary>
	private static void ParseStruct_SSvGekitaiEventDetailBase_Core(Dictionary<string, object> dictionary, ref SSvGekitaiEventDetailBase target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "detail_id", ref target.detail_id, ref stringBuilder);
		ParseInt(dictionary, "pos_id", ref target.pos_id, ref stringBuilder);
		ParseInt(dictionary, "seiryoku_id", ref target.seiryoku_id, ref stringBuilder);
		ParseString(dictionary, "seiryoku_name", ref target.seiryoku_name, ref stringBuilder);
		ParseString(dictionary, "image", ref target.image, ref stringBuilder);
		ParseInt(dictionary, "story_id", ref target.story_id, ref stringBuilder);
		ParseInt(dictionary, "restart_time", ref target.restart_time, ref stringBuilder);
		ParseInt(dictionary, "death_border", ref target.death_border, ref stringBuilder);
		ParseInt(dictionary, "death_max", ref target.death_max, ref stringBuilder);
		ParseInt(dictionary, "unit_min", ref target.unit_min, ref stringBuilder);
		ParseInt(dictionary, "unit_max", ref target.unit_max, ref stringBuilder);
		ParseInt(dictionary, "unit_lv_lower", ref target.unit_lv_lower, ref stringBuilder);
		ParseInt(dictionary, "unit_lv_upper", ref target.unit_lv_upper, ref stringBuilder);
		ParseLong(dictionary, "gauge_max", ref target.gauge_max, ref stringBuilder);
		ParseLong(dictionary, "term_st", ref target.term_st, ref stringBuilder);
		ParseLong(dictionary, "term_en", ref target.term_en, ref stringBuilder);
	}
	/// <summary>
	/// Single SSvGekitaiEventDetailBase wrapper. It is also what the SSvGekitaiEventDetail Core
	/// uses to read its detail_base child.
	/// </summary>
	public static void ParseStruct_SSvGekitaiEventDetailBase(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEventDetailBase target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvGekitaiEventDetailBase();
			Dictionary<string, object> _dictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvGekitaiEventDetailBase_Core(_dictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat-array form for SSvGekitaiEventDetailBase, one element per list entry.
	/// </summary>
	public static void ParseStructArray_SSvGekitaiEventDetailBase(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEventDetailBase[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> _list = (List<object>)dictionary[stName];
			target = new SSvGekitaiEventDetailBase[_list.Count];
			int i = 0;
			foreach (var v in _list)
			{
				target[i] = new SSvGekitaiEventDetailBase();
				Dictionary<string, object> _dictionary = (Dictionary<string, object>)v;
				ParseStruct_SSvGekitaiEventDetailBase_Core(_dictionary, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for SSvGekitaiEventDetailBase, one row per inner list.
	/// </summary>
	public static void ParseStructArrayArray_SSvGekitaiEventDetailBase(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEventDetailBase[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> _list = (List<object>)dictionary[stName];
			target = new SSvGekitaiEventDetailBase[_list.Count][];
			int i = 0;
			foreach (List<object> innerList in _list)
			{
				target[i] = new SSvGekitaiEventDetailBase[innerList.Count];
				int j = 0;
				foreach (var v in innerList)
				{
					target[i][j] = new SSvGekitaiEventDetailBase();
					Dictionary<string, object> _dictionary = (Dictionary<string, object>)v;
					ParseStruct_SSvGekitaiEventDetailBase_Core(_dictionary, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	#endregion
	#region ステータス型
	/// <summary>
	/// Reads the per-user detail fields: counters as int, and gauge_now and pt_total as long. The
	/// last step builds the next_reward array from this same dictionary.
	/// </summary>
	private static void ParseStruct_SSvGekitaiEventDetailUser_Core(Dictionary<string, object> dictionary, ref SSvGekitaiEventDetailUser target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "detail_id", ref target.detail_id, ref stringBuilder);
		ParseInt(dictionary, "entry_num", ref target.entry_num, ref stringBuilder);
		ParseLong(dictionary, "gauge_now", ref target.gauge_now, ref stringBuilder);
		ParseInt(dictionary, "is_entry", ref target.is_entry, ref stringBuilder);
		ParseInt(dictionary, "try_count", ref target.try_count, ref stringBuilder);
		ParseLong(dictionary, "pt_total", ref target.pt_total, ref stringBuilder);
		ParseInt(dictionary, "pt_one_max", ref target.pt_one_max, ref stringBuilder);
		ParseInt(dictionary, "bonus_unit_num", ref target.bonus_unit_num, ref stringBuilder);
		ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
		// The array parser is given this dictionary and the key name, not a list pulled out
		// beforehand. So next_reward must sit directly inside the user object as a list of reward
		// dictionaries.
		ParseStructArray_SSvGekitaiPointReward(dictionary, "next_reward", ref target.next_reward, ref stringBuilder);
	}
	/// <summary>
	/// Single SSvGekitaiEventDetailUser wrapper. The SSvGekitaiEventDetail Core calls it for its
	/// detail_user child.
	/// </summary>
	public static void ParseStruct_SSvGekitaiEventDetailUser(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEventDetailUser target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvGekitaiEventDetailUser();
			Dictionary<string, object> _dictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvGekitaiEventDetailUser_Core(_dictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat-array form for SSvGekitaiEventDetailUser. Each element builds its own next_reward
	/// array.
	/// </summary>
	public static void ParseStructArray_SSvGekitaiEventDetailUser(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEventDetailUser[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> _list = (List<object>)dictionary[stName];
			target = new SSvGekitaiEventDetailUser[_list.Count];
			int i = 0;
			foreach (var v in _list)
			{
				target[i] = new SSvGekitaiEventDetailUser();
				Dictionary<string, object> _dictionary = (Dictionary<string, object>)v;
				ParseStruct_SSvGekitaiEventDetailUser_Core(_dictionary, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for SSvGekitaiEventDetailUser, one row per inner list.
	/// </summary>
	public static void ParseStructArrayArray_SSvGekitaiEventDetailUser(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEventDetailUser[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> _list = (List<object>)dictionary[stName];
			target = new SSvGekitaiEventDetailUser[_list.Count][];
			int i = 0;
			foreach (List<object> innerList in _list)
			{
				target[i] = new SSvGekitaiEventDetailUser[innerList.Count];
				int j = 0;
				foreach (var v in innerList)
				{
					target[i][j] = new SSvGekitaiEventDetailUser();
					Dictionary<string, object> _dictionary = (Dictionary<string, object>)v;
					ParseStruct_SSvGekitaiEventDetailUser_Core(_dictionary, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	#endregion
	#region ステータス型
	/// <summary>
	/// Combines two nested objects by calling the public wrappers, not the Core methods, so each
	/// child's key is checked and logged on its own. For example, with only detail_base present,
	/// detail_base is filled, "convert error detail_user" is logged, and detail_user keeps whatever
	/// the new parent instance held.
	/// </summary>
	private static void ParseStruct_SSvGekitaiEventDetail_Core(Dictionary<string, object> dictionary, ref SSvGekitaiEventDetail target, ref StringBuilder stringBuilder)
	{
		ParseStruct_SSvGekitaiEventDetailBase(dictionary, "detail_base", ref target.detail_base, ref stringBuilder);
		ParseStruct_SSvGekitaiEventDetailUser(dictionary, "detail_user", ref target.detail_user, ref stringBuilder);
	}
	/// <summary>
	/// Single SSvGekitaiEventDetail wrapper. Because target is replaced before Core runs, a missing
	/// child key leaves that child at its default, not at an earlier value.
	/// </summary>
	public static void ParseStruct_SSvGekitaiEventDetail(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEventDetail target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvGekitaiEventDetail();
			Dictionary<string, object> _dictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvGekitaiEventDetail_Core(_dictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat-array form. Each list element must be a dictionary that itself holds the detail_base
	/// and detail_user keys.
	/// </summary>
	public static void ParseStructArray_SSvGekitaiEventDetail(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEventDetail[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> _list = (List<object>)dictionary[stName];
			target = new SSvGekitaiEventDetail[_list.Count];
			int i = 0;
			foreach (var v in _list)
			{
				target[i] = new SSvGekitaiEventDetail();
				Dictionary<string, object> _dictionary = (Dictionary<string, object>)v;
				ParseStruct_SSvGekitaiEventDetail_Core(_dictionary, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for SSvGekitaiEventDetail. Each inner element is parsed through the same
	/// two-child Core.
	/// </summary>
	public static void ParseStructArrayArray_SSvGekitaiEventDetail(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEventDetail[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> _list = (List<object>)dictionary[stName];
			target = new SSvGekitaiEventDetail[_list.Count][];
			int i = 0;
			foreach (List<object> innerList in _list)
			{
				target[i] = new SSvGekitaiEventDetail[innerList.Count];
				int j = 0;
				foreach (var v in innerList)
				{
					target[i][j] = new SSvGekitaiEventDetail();
					Dictionary<string, object> _dictionary = (Dictionary<string, object>)v;
					ParseStruct_SSvGekitaiEventDetail_Core(_dictionary, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	#endregion
	#region ステータス型
	/// <summary>
	/// Reads a ranking entry: fifteen scalar keys, then an emblem list. uid is read as int while
	/// l_uid and time are read as long, and the field types must match each Parse method's ref
	/// parameter exactly.
	/// </summary>
	private static void ParseStruct_SSvGekitaiPointRanking_Core(Dictionary<string, object> dictionary, ref SSvGekitaiPointRanking target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "uid", ref target.uid, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
		ParseLong(dictionary, "time", ref target.time, ref stringBuilder);
		ParseInt(dictionary, "l_bid", ref target.l_bid, ref stringBuilder);
		ParseLong(dictionary, "l_uid", ref target.l_uid, ref stringBuilder);
		ParseInt(dictionary, "l_lv", ref target.l_lv, ref stringBuilder);
		ParseInt(dictionary, "lb", ref target.lb, ref stringBuilder);
		ParseInt(dictionary, "rk", ref target.rk, ref stringBuilder);
		ParseInt(dictionary, "pt", ref target.pt, ref stringBuilder);
		ParseInt(dictionary, "pc_bid", ref target.pc_bid, ref stringBuilder);
		ParseInt(dictionary, "pc_personalize_id", ref target.pc_personalize_id, ref stringBuilder);
		ParseInt(dictionary, "fcb", ref target.fcb, ref stringBuilder);
		ParseInt(dictionary, "skl_omega", ref target.skl_omega, ref stringBuilder);
		ParseInt(dictionary, "skl_xomega", ref target.skl_xomega, ref stringBuilder);
		// The emblem array is built from this same entry dictionary under the emblem key, so every
		// ranking entry carries its own list.
		ParseStructArray_SSvEmblemList(dictionary, "emblem", ref target.emblem, ref stringBuilder);
	}
	/// <summary>
	/// Single SSvGekitaiPointRanking wrapper: replace and fill when the key is present, log the key
	/// name otherwise.
	/// </summary>
	public static void ParseStruct_SSvGekitaiPointRanking(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiPointRanking target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvGekitaiPointRanking();
			Dictionary<string, object> _dictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvGekitaiPointRanking_Core(_dictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat-array form. This suits a ranking list where each entry is one dictionary, kept in
	/// server order.
	/// </summary>
	public static void ParseStructArray_SSvGekitaiPointRanking(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiPointRanking[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> _list = (List<object>)dictionary[stName];
			target = new SSvGekitaiPointRanking[_list.Count];
			int i = 0;
			foreach (var v in _list)
			{
				target[i] = new SSvGekitaiPointRanking();
				Dictionary<string, object> _dictionary = (Dictionary<string, object>)v;
				ParseStruct_SSvGekitaiPointRanking_Core(_dictionary, ref target[i], ref stringBuilder);
				++i;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for SSvGekitaiPointRanking, one row per inner list.
	/// </summary>
	public static void ParseStructArrayArray_SSvGekitaiPointRanking(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiPointRanking[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> _list = (List<object>)dictionary[stName];
			target = new SSvGekitaiPointRanking[_list.Count][];
			int i = 0;
			foreach (List<object> innerList in _list)
			{
				target[i] = new SSvGekitaiPointRanking[innerList.Count];
				int j = 0;
				foreach (var v in innerList)
				{
					target[i][j] = new SSvGekitaiPointRanking();
					Dictionary<string, object> _dictionary = (Dictionary<string, object>)v;
					ParseStruct_SSvGekitaiPointRanking_Core(_dictionary, ref target[i][j], ref stringBuilder);
					++j;
				}
				++i;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	#endregion
	#region ステータス型
	/// <summary>
	/// Reads one reward with the same keys as SSvRaidRewardRare except that pt replaces box_type.
	/// These are the elements the SSvGekitaiEventDetailUser Core puts in next_reward.
	/// </summary>
	private static void ParseStruct_SSvGekitaiPointReward_Core(Dictionary<string, object> dictionary, ref SSvGekitaiPointReward target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "pt", ref target.pt, ref stringBuilder);
		ParseInt(dictionary, "prize_type", ref target.prize_type, ref stringBuilder);
		ParseInt(dictionary, "prize_id", ref target.prize_id, ref stringBuilder);
		ParseInt(dictionary, "prize_num", ref target.prize_num, ref stringBuilder);
		ParseString(dictionary, "vparts_name", ref target.vparts_name, ref stringBuilder);
		ParseInt(dictionary, "vparts_rarity", ref target.vparts_rarity, ref stringBuilder);
		ParseInt(dictionary, "vparts_equip", ref target.vparts_equip, ref stringBuilder);
	}
	/// <summary>
	/// Single SSvGekitaiPointReward wrapper. A missing key leaves target unchanged and adds
	/// "convert error " plus the key.
	/// </summary>
	public static void ParseStruct_SSvGekitaiPointReward(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiPointReward target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvGekitaiPointReward();
			Dictionary<string, object> _dictionary = (Dictionary<string, object>)dictionary[stName];
			ParseStruct_SSvGekitaiPointReward_Core(_dictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	#endregion
}
