/*
 * Converts nested dictionary-and-list trees into game data objects for result info, enemy groups
 * and their detail entries, assist units, event ranking prizes and rewards, special abilities, and
 * friend list entries. Each type has a private Core method that copies named keys into fields
 * through the shared per-field helpers. Three public entry points wrap each Core method: one for a
 * single nested object, one for a list of objects, and one for a list of lists. Every call takes
 * the same StringBuilder, which collects one "convert error" line for each requested key that is
 * absent. Enemy, ranking reward and friend entries recurse into array parsers for their nested
 * lists.
 */
using System.Collections.Generic;
using System.Text;

public partial class ServerResponseParseHelper
{
    /// <summary>
    /// Copies the seven keys of one result-info dictionary into target's fields, in place through
    /// the ref. Each helper call is independent of the others, so the order of the calls does not
    /// change the outcome. Every helper gets the same builder, so its messages join any earlier
    /// lines from the same parse. Strings go through ParseString, and uniq_id goes through
    /// ParseLong instead of ParseInt.
    /// </summary>
    private static void ParseStruct_SSvGekitaiResultInfo_Core(Dictionary<string, object> dictionary, ref SSvGekitaiResultInfo target, ref StringBuilder stringBuilder)
    {
		ParseInt(dictionary, "info_type", ref target.info_type, ref stringBuilder);
		ParseInt(dictionary, "text1_id", ref target.text1_id, ref stringBuilder);
		ParseInt(dictionary, "text2_id", ref target.text2_id, ref stringBuilder);
		ParseInt(dictionary, "base_id", ref target.base_id, ref stringBuilder);
		ParseLong(dictionary, "uniq_id", ref target.uniq_id, ref stringBuilder);
		ParseString(dictionary, "param1_str", ref target.param1_str, ref stringBuilder);
		ParseString(dictionary, "param2_str", ref target.param2_str, ref stringBuilder);
    }

    /// <summary>
    /// Reads the single object stored under stName. The key check is the only validation done here:
    /// a present key whose value is not a Dictionary&lt;string, object&gt; makes the explicit cast
    /// throw InvalidCastException rather than log a message.
    /// </summary>
    public static void ParseStruct_SSvGekitaiResultInfo(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiResultInfo target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			// The fresh instance replaces whatever the caller passed in. Any field the helpers
			// leave unset therefore holds a new instance's default, not data from an earlier
			// parse.
			target = new SSvGekitaiResultInfo();
			// The child dictionary is handed straight to Core, so nested keys are looked up
			// relative to this object, not to the outer dictionary.
			Dictionary<string, object> childDictionary = (Dictionary<string, object>) dictionary[stName];
			ParseStruct_SSvGekitaiResultInfo_Core(childDictionary, ref target, ref stringBuilder);
		}
		else
		{
	        // When the key is missing, target is left exactly as the caller supplied it. The line
	        // carries only the key name, so a missing "info" appends "convert error info",
	        // whatever the parent object was.
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// Builds a one-dimensional array from the list stored under stName. The array length always
    /// equals the list's Count: a list of three dictionaries gives indices 0, 1 and 2, each filled
    /// by Core. An empty list yields a zero-length array, not null, and logs nothing.
    /// </summary>
    public static void ParseStructArray_SSvGekitaiResultInfo(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiResultInfo[] target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			List<object> valueList = (List<object>) dictionary[stName];
			// The array is allocated before any element is parsed. If a later element fails its
			// cast, the exception leaves this method, and because target was already reassigned,
			// the caller's variable points to the new array with its later slots unfilled.
			target = new SSvGekitaiResultInfo[valueList.Count];
			int valueIndex = 0;
			foreach (object valueObj in valueList)
			{
				target[valueIndex] = new SSvGekitaiResultInfo();
				Dictionary<string, object> childDictionary = (Dictionary<string, object>) valueObj;
				// Passing the array slot by ref lets Core write the fields into the element stored
				// in the array itself, whether the element type is a class or a struct.
				ParseStruct_SSvGekitaiResultInfo_Core(childDictionary, ref target[valueIndex], ref stringBuilder);
				// valueIndex advances once per list item, so it always matches the item's position
				// and never passes Count minus one.
				valueIndex++;
			}
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// Builds a jagged array from a list whose items are themselves lists of dictionaries. Rows may
    /// differ in length: [[a, b], []] gives target[0] with two parsed elements and target[1] with
    /// none. Only the outer key is checked, and inner rows log nothing when empty.
    /// </summary>
    public static void ParseStructArrayArray_SSvGekitaiResultInfo(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiResultInfo[][] target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			List<object> valueList = (List<object>) dictionary[stName];
			target = new SSvGekitaiResultInfo[valueList.Count][];
			int valueIndex = 0;
			// The foreach variable's declared type makes C# cast each outer item to List<object>.
			// An outer item that is not a list throws InvalidCastException at this point.
			foreach (List<object> valueListList in valueList)
			{
				// Each row is sized from its own inner list, so no row is padded to match the
				// others.
				target[valueIndex] = new SSvGekitaiResultInfo[valueListList.Count];
				int valueListIndex = 0;
				foreach (object valueObj in valueListList)
				{
					target[valueIndex][valueListIndex] = new SSvGekitaiResultInfo();
					Dictionary<string, object> childDictionary = (Dictionary<string, object>) valueObj;
					// Each cell is filled in place through a double index passed by ref, as in the
					// one-dimensional parser.
					ParseStruct_SSvGekitaiResultInfo_Core(childDictionary, ref target[valueIndex][valueListIndex], ref stringBuilder);
					valueListIndex++;
				}
				valueIndex++;
			}
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// Fills one enemy group: a single boss id, an int array of ids, and a nested array of detail
    /// entries. Because the detail list goes through the array parser, a group dictionary without
    /// "detail_list" appends "convert error detail_list" and leaves that field as the fresh
    /// instance's default.
    /// </summary>
    private static void ParseStruct_SSvGekitaiEnemy_Core(Dictionary<string, object> dictionary, ref SSvGekitaiEnemy target, ref StringBuilder stringBuilder)
    {
		ParseInt(dictionary, "base_id_boss", ref target.base_id_boss, ref stringBuilder);
		ParseIntArray(dictionary, "base_id_list", ref target.base_id_list, ref stringBuilder);
		// Recurses into the detail array parser with the group's own dictionary, so detail entries
		// are read from inside this group only.
		ParseStructArray_SSvGekitaiEnemyDetail(dictionary, "detail_list", ref target.detail_list, ref stringBuilder);
    }

    /// <summary>
    /// Single-object entry point for an enemy group. It follows the same reset, cast and log steps
    /// as the other single-object parsers.
    /// </summary>
    public static void ParseStruct_SSvGekitaiEnemy(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEnemy target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvGekitaiEnemy();
			Dictionary<string, object> childDictionary = (Dictionary<string, object>) dictionary[stName];
			ParseStruct_SSvGekitaiEnemy_Core(childDictionary, ref target, ref stringBuilder);
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// List entry point for enemy groups. Each item is parsed through the enemy Core, which in turn
    /// builds that item's detail array, so one call can append several lines, for example one for
    /// each group missing "detail_list".
    /// </summary>
    public static void ParseStructArray_SSvGekitaiEnemy(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEnemy[] target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			List<object> valueList = (List<object>) dictionary[stName];
			target = new SSvGekitaiEnemy[valueList.Count];
			int valueIndex = 0;
			foreach (object valueObj in valueList)
			{
				target[valueIndex] = new SSvGekitaiEnemy();
				Dictionary<string, object> childDictionary = (Dictionary<string, object>) valueObj;
				ParseStruct_SSvGekitaiEnemy_Core(childDictionary, ref target[valueIndex], ref stringBuilder);
				valueIndex++;
			}
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// Jagged entry point for enemy groups. Each cell's nested detail list is parsed independently
    /// by the same Core method.
    /// </summary>
    public static void ParseStructArrayArray_SSvGekitaiEnemy(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEnemy[][] target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			List<object> valueList = (List<object>) dictionary[stName];
			target = new SSvGekitaiEnemy[valueList.Count][];
			int valueIndex = 0;
			foreach (List<object> valueListList in valueList)
			{
				target[valueIndex] = new SSvGekitaiEnemy[valueListList.Count];
				int valueListIndex = 0;
				foreach (object valueObj in valueListList)
				{
					target[valueIndex][valueListIndex] = new SSvGekitaiEnemy();
					Dictionary<string, object> childDictionary = (Dictionary<string, object>) valueObj;
					ParseStruct_SSvGekitaiEnemy_Core(childDictionary, ref target[valueIndex][valueListIndex], ref stringBuilder);
					valueListIndex++;
				}
				valueIndex++;
			}
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// Reads the three integer keys of one detail entry: position, type and base id. The entry has
    /// no nested structures, so this method is a leaf of the recursion.
    /// </summary>
    private static void ParseStruct_SSvGekitaiEnemyDetail_Core(Dictionary<string, object> dictionary, ref SSvGekitaiEnemyDetail target, ref StringBuilder stringBuilder)
    {
		ParseInt(dictionary, "pos_id", ref target.pos_id, ref stringBuilder);
		ParseInt(dictionary, "type_id", ref target.type_id, ref stringBuilder);
		ParseInt(dictionary, "base_id", ref target.base_id, ref stringBuilder);
    }

    /// <summary>
    /// Single-object entry point for a detail entry stored directly under stName rather than inside
    /// an enemy group.
    /// </summary>
    public static void ParseStruct_SSvGekitaiEnemyDetail(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEnemyDetail target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvGekitaiEnemyDetail();
			Dictionary<string, object> childDictionary = (Dictionary<string, object>) dictionary[stName];
			ParseStruct_SSvGekitaiEnemyDetail_Core(childDictionary, ref target, ref stringBuilder);
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// Array parser used both by callers and by the enemy Core for "detail_list". Its missing-key
    /// message is what appears when a group omits that list.
    /// </summary>
    public static void ParseStructArray_SSvGekitaiEnemyDetail(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEnemyDetail[] target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			List<object> valueList = (List<object>) dictionary[stName];
			target = new SSvGekitaiEnemyDetail[valueList.Count];
			int valueIndex = 0;
			foreach (object valueObj in valueList)
			{
				target[valueIndex] = new SSvGekitaiEnemyDetail();
				Dictionary<string, object> childDictionary = (Dictionary<string, object>) valueObj;
				ParseStruct_SSvGekitaiEnemyDetail_Core(childDictionary, ref target[valueIndex], ref stringBuilder);
				valueIndex++;
			}
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// Jagged entry point for detail entries. It follows the row-by-row sizing shown in the other
    /// jagged parsers.
    /// </summary>
    public static void ParseStructArrayArray_SSvGekitaiEnemyDetail(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEnemyDetail[][] target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			List<object> valueList = (List<object>) dictionary[stName];
			target = new SSvGekitaiEnemyDetail[valueList.Count][];
			int valueIndex = 0;
			foreach (List<object> valueListList in valueList)
			{
				target[valueIndex] = new SSvGekitaiEnemyDetail[valueListList.Count];
				int valueListIndex = 0;
				foreach (object valueObj in valueListList)
				{
					target[valueIndex][valueListIndex] = new SSvGekitaiEnemyDetail();
					Dictionary<string, object> childDictionary = (Dictionary<string, object>) valueObj;
					ParseStruct_SSvGekitaiEnemyDetail_Core(childDictionary, ref target[valueIndex][valueListIndex], ref stringBuilder);
					valueListIndex++;
				}
				valueIndex++;
			}
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// Fills one assist-unit entry with five integers and two byte-sized values. The ids and level
    /// go through ParseInt, while limit and bonus go through ParseByte, so those two fields use the
    /// byte helper's conversion rather than the int helper's.
    /// </summary>
    private static void ParseStruct_SSvGekitaiHelpUnit_Core(Dictionary<string, object> dictionary, ref SSvGekitaiHelpUnit target, ref StringBuilder stringBuilder)
    {
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseInt(dictionary, "bid", ref target.bid, ref stringBuilder);
		ParseInt(dictionary, "lv", ref target.lv, ref stringBuilder);
		ParseByte(dictionary, "limit", ref target.limit, ref stringBuilder);
		ParseByte(dictionary, "bonus", ref target.bonus, ref stringBuilder);
		ParseInt(dictionary, "p_chip_bid", ref target.p_chip_bid, ref stringBuilder);
		ParseInt(dictionary, "sup_bid", ref target.sup_bid, ref stringBuilder);
    }

    /// <summary>
    /// Single-object entry point for an assist unit. A missing key leaves the caller's target
    /// untouched and logs the key.
    /// </summary>
    public static void ParseStruct_SSvGekitaiHelpUnit(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiHelpUnit target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvGekitaiHelpUnit();
			Dictionary<string, object> childDictionary = (Dictionary<string, object>) dictionary[stName];
			ParseStruct_SSvGekitaiHelpUnit_Core(childDictionary, ref target, ref stringBuilder);
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// List entry point for assist units. The array's length equals the list's item count, and an
    /// empty list gives an empty array.
    /// </summary>
    public static void ParseStructArray_SSvGekitaiHelpUnit(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiHelpUnit[] target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			List<object> valueList = (List<object>) dictionary[stName];
			target = new SSvGekitaiHelpUnit[valueList.Count];
			int valueIndex = 0;
			foreach (object valueObj in valueList)
			{
				target[valueIndex] = new SSvGekitaiHelpUnit();
				Dictionary<string, object> childDictionary = (Dictionary<string, object>) valueObj;
				ParseStruct_SSvGekitaiHelpUnit_Core(childDictionary, ref target[valueIndex], ref stringBuilder);
				valueIndex++;
			}
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// Jagged entry point for assist units. Each inner list becomes a row of its own length.
    /// </summary>
    public static void ParseStructArrayArray_SSvGekitaiHelpUnit(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiHelpUnit[][] target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			List<object> valueList = (List<object>) dictionary[stName];
			target = new SSvGekitaiHelpUnit[valueList.Count][];
			int valueIndex = 0;
			foreach (List<object> valueListList in valueList)
			{
				target[valueIndex] = new SSvGekitaiHelpUnit[valueListList.Count];
				int valueListIndex = 0;
				foreach (object valueObj in valueListList)
				{
					target[valueIndex][valueListIndex] = new SSvGekitaiHelpUnit();
					Dictionary<string, object> childDictionary = (Dictionary<string, object>) valueObj;
					ParseStruct_SSvGekitaiHelpUnit_Core(childDictionary, ref target[valueIndex][valueListIndex], ref stringBuilder);
					valueListIndex++;
				}
				valueIndex++;
			}
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// Reads one prize entry: type, id and count, then a name string and two more integers read
    /// with the same key prefix. All six reads run even when earlier keys are absent, so one prize
    /// can add several lines to the builder.
    /// </summary>
    private static void ParseStruct_SSvEventRankingPrize_Core(Dictionary<string, object> dictionary, ref SSvEventRankingPrize target, ref StringBuilder stringBuilder)
    {
		ParseInt(dictionary, "prize_type", ref target.prize_type, ref stringBuilder);
		ParseInt(dictionary, "prize_id", ref target.prize_id, ref stringBuilder);
		ParseInt(dictionary, "prize_num", ref target.prize_num, ref stringBuilder);
		ParseString(dictionary, "vparts_name", ref target.vparts_name, ref stringBuilder);
		ParseInt(dictionary, "vparts_rarity", ref target.vparts_rarity, ref stringBuilder);
		ParseInt(dictionary, "vparts_equip", ref target.vparts_equip, ref stringBuilder);
    }

    /// <summary>
    /// Single-object entry point for a prize. It uses the same reset, cast and log steps as the
    /// other single-object parsers.
    /// </summary>
    public static void ParseStruct_SSvEventRankingPrize(Dictionary<string, object> dictionary, string stName, ref SSvEventRankingPrize target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvEventRankingPrize();
			Dictionary<string, object> childDictionary = (Dictionary<string, object>) dictionary[stName];
			ParseStruct_SSvEventRankingPrize_Core(childDictionary, ref target, ref stringBuilder);
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// Array parser for prizes. The ranking reward Core calls it with the key "prize_list".
    /// </summary>
    public static void ParseStructArray_SSvEventRankingPrize(Dictionary<string, object> dictionary, string stName, ref SSvEventRankingPrize[] target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			List<object> valueList = (List<object>) dictionary[stName];
			target = new SSvEventRankingPrize[valueList.Count];
			int valueIndex = 0;
			foreach (object valueObj in valueList)
			{
				target[valueIndex] = new SSvEventRankingPrize();
				Dictionary<string, object> childDictionary = (Dictionary<string, object>) valueObj;
				ParseStruct_SSvEventRankingPrize_Core(childDictionary, ref target[valueIndex], ref stringBuilder);
				valueIndex++;
			}
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// Jagged entry point for prizes. Rows are parsed in list order with independent lengths.
    /// </summary>
    public static void ParseStructArrayArray_SSvEventRankingPrize(Dictionary<string, object> dictionary, string stName, ref SSvEventRankingPrize[][] target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			List<object> valueList = (List<object>) dictionary[stName];
			target = new SSvEventRankingPrize[valueList.Count][];
			int valueIndex = 0;
			foreach (List<object> valueListList in valueList)
			{
				target[valueIndex] = new SSvEventRankingPrize[valueListList.Count];
				int valueListIndex = 0;
				foreach (object valueObj in valueListList)
				{
					target[valueIndex][valueListIndex] = new SSvEventRankingPrize();
					Dictionary<string, object> childDictionary = (Dictionary<string, object>) valueObj;
					ParseStruct_SSvEventRankingPrize_Core(childDictionary, ref target[valueIndex][valueListIndex], ref stringBuilder);
					valueListIndex++;
				}
				valueIndex++;
			}
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// Fills one reward tier: two rank bounds read as separate integers, plus the tier's prize
    /// array. The code does not compare or order the two bounds; they are stored exactly as read.
    /// </summary>
    private static void ParseStruct_SSvEventRankingReward_Core(Dictionary<string, object> dictionary, ref SSvEventRankingReward target, ref StringBuilder stringBuilder)
    {
		ParseInt(dictionary, "rank_upper", ref target.rank_upper, ref stringBuilder);
		ParseInt(dictionary, "rank_lower", ref target.rank_lower, ref stringBuilder);
		// A tier dictionary without "prize_list" logs "convert error prize_list", and prize_list
		// keeps the fresh instance's default.
		ParseStructArray_SSvEventRankingPrize(dictionary, "prize_list", ref target.prize_list, ref stringBuilder);
    }

    /// <summary>
    /// Single-object entry point for a reward tier. The prize array inside it is built by the
    /// nested Core call.
    /// </summary>
    public static void ParseStruct_SSvEventRankingReward(Dictionary<string, object> dictionary, string stName, ref SSvEventRankingReward target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvEventRankingReward();
			Dictionary<string, object> childDictionary = (Dictionary<string, object>) dictionary[stName];
			ParseStruct_SSvEventRankingReward_Core(childDictionary, ref target, ref stringBuilder);
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// List entry point for reward tiers. Each tier's prize list is parsed separately, so tiers can
    /// hold different numbers of prizes.
    /// </summary>
    public static void ParseStructArray_SSvEventRankingReward(Dictionary<string, object> dictionary, string stName, ref SSvEventRankingReward[] target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			List<object> valueList = (List<object>) dictionary[stName];
			target = new SSvEventRankingReward[valueList.Count];
			int valueIndex = 0;
			foreach (object valueObj in valueList)
			{
				target[valueIndex] = new SSvEventRankingReward();
				Dictionary<string, object> childDictionary = (Dictionary<string, object>) valueObj;
				ParseStruct_SSvEventRankingReward_Core(childDictionary, ref target[valueIndex], ref stringBuilder);
				valueIndex++;
			}
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// Jagged entry point for reward tiers. It applies the reward Core to every cell.
    /// </summary>
    public static void ParseStructArrayArray_SSvEventRankingReward(Dictionary<string, object> dictionary, string stName, ref SSvEventRankingReward[][] target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			List<object> valueList = (List<object>) dictionary[stName];
			target = new SSvEventRankingReward[valueList.Count][];
			int valueIndex = 0;
			foreach (List<object> valueListList in valueList)
			{
				target[valueIndex] = new SSvEventRankingReward[valueListList.Count];
				int valueListIndex = 0;
				foreach (object valueObj in valueListList)
				{
					target[valueIndex][valueListIndex] = new SSvEventRankingReward();
					Dictionary<string, object> childDictionary = (Dictionary<string, object>) valueObj;
					ParseStruct_SSvEventRankingReward_Core(childDictionary, ref target[valueIndex][valueListIndex], ref stringBuilder);
					valueListIndex++;
				}
				valueIndex++;
			}
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// Reads the two integer keys of one ability entry. This is the smallest Core method in this
    /// file and has no nested lists.
    /// </summary>
    private static void ParseStruct_SSvSpecialAbility_Core(Dictionary<string, object> dictionary, ref SSvSpecialAbility target, ref StringBuilder stringBuilder)
    {
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "skill_id", ref target.skill_id, ref stringBuilder);
    }

    /// <summary>
    /// Single-object entry point for an ability. It follows the shared reset, cast and log steps.
    /// </summary>
    public static void ParseStruct_SSvSpecialAbility(Dictionary<string, object> dictionary, string stName, ref SSvSpecialAbility target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvSpecialAbility();
			Dictionary<string, object> childDictionary = (Dictionary<string, object>) dictionary[stName];
			ParseStruct_SSvSpecialAbility_Core(childDictionary, ref target, ref stringBuilder);
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// List entry point for abilities. The array's length always equals the list's item count.
    /// </summary>
    public static void ParseStructArray_SSvSpecialAbility(Dictionary<string, object> dictionary, string stName, ref SSvSpecialAbility[] target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			List<object> valueList = (List<object>) dictionary[stName];
			target = new SSvSpecialAbility[valueList.Count];
			int valueIndex = 0;
			foreach (object valueObj in valueList)
			{
				target[valueIndex] = new SSvSpecialAbility();
				Dictionary<string, object> childDictionary = (Dictionary<string, object>) valueObj;
				ParseStruct_SSvSpecialAbility_Core(childDictionary, ref target[valueIndex], ref stringBuilder);
				valueIndex++;
			}
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// Jagged entry point for abilities. Each row is sized from its own inner list.
    /// </summary>
    public static void ParseStructArrayArray_SSvSpecialAbility(Dictionary<string, object> dictionary, string stName, ref SSvSpecialAbility[][] target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			List<object> valueList = (List<object>) dictionary[stName];
			target = new SSvSpecialAbility[valueList.Count][];
			int valueIndex = 0;
			foreach (List<object> valueListList in valueList)
			{
				target[valueIndex] = new SSvSpecialAbility[valueListList.Count];
				int valueListIndex = 0;
				foreach (object valueObj in valueListList)
				{
					target[valueIndex][valueListIndex] = new SSvSpecialAbility();
					Dictionary<string, object> childDictionary = (Dictionary<string, object>) valueObj;
					ParseStruct_SSvSpecialAbility_Core(childDictionary, ref target[valueIndex][valueListIndex], ref stringBuilder);
					valueListIndex++;
				}
				valueIndex++;
			}
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// Fills one friend-list entry from a flat dictionary, roughly forty keys read in sequence,
    /// followed by two nested arrays. Most values are ints. lasttime, l_uid and sup_uid use
    /// ParseLong; l_mov and l_mov2 use ParseFloat; name, guild_name and comment use ParseString.
    /// Every read runs regardless of earlier ones, so one sparse entry can append many lines.
    /// </summary>
    private static void ParseStruct_SSvFriendList_Core(Dictionary<string, object> dictionary, ref SSvFriendList target, ref StringBuilder stringBuilder)
    {
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
		ParseLong(dictionary, "lasttime", ref target.lasttime, ref stringBuilder);
		ParseInt(dictionary, "l_bid", ref target.l_bid, ref stringBuilder);
		ParseLong(dictionary, "l_uid", ref target.l_uid, ref stringBuilder);
		ParseInt(dictionary, "l_lv", ref target.l_lv, ref stringBuilder);
		ParseInt(dictionary, "l_skill_id", ref target.l_skill_id, ref stringBuilder);
		ParseInt(dictionary, "l_skill_lv", ref target.l_skill_lv, ref stringBuilder);
		ParseInt(dictionary, "l_skl_lv_a", ref target.l_skl_lv_a, ref stringBuilder);
		ParseInt(dictionary, "l_mind_id", ref target.l_mind_id, ref stringBuilder);
		ParseInt(dictionary, "l_mind_lv", ref target.l_mind_lv, ref stringBuilder);
		ParseInt(dictionary, "l_hp", ref target.l_hp, ref stringBuilder);
		ParseInt(dictionary, "l_atk", ref target.l_atk, ref stringBuilder);
		ParseInt(dictionary, "l_def", ref target.l_def, ref stringBuilder);
		ParseInt(dictionary, "l_agi", ref target.l_agi, ref stringBuilder);
		ParseInt(dictionary, "l_total", ref target.l_total, ref stringBuilder);
		// l_mov and l_mov2 are the only float fields in this entry, so their keys must reach the
		// float helper and not the int helper.
		ParseFloat(dictionary, "l_mov", ref target.l_mov, ref stringBuilder);
		ParseInt(dictionary, "l_hp2", ref target.l_hp2, ref stringBuilder);
		ParseInt(dictionary, "l_atk2", ref target.l_atk2, ref stringBuilder);
		ParseInt(dictionary, "l_def2", ref target.l_def2, ref stringBuilder);
		ParseInt(dictionary, "l_agi2", ref target.l_agi2, ref stringBuilder);
		ParseFloat(dictionary, "l_mov2", ref target.l_mov2, ref stringBuilder);
		ParseInt(dictionary, "l_total2", ref target.l_total2, ref stringBuilder);
		ParseInt(dictionary, "lb", ref target.lb, ref stringBuilder);
		ParseInt(dictionary, "fcb", ref target.fcb, ref stringBuilder);
		ParseInt(dictionary, "coin", ref target.coin, ref stringBuilder);
		ParseInt(dictionary, "sup_bid", ref target.sup_bid, ref stringBuilder);
		ParseLong(dictionary, "sup_uid", ref target.sup_uid, ref stringBuilder);
		ParseInt(dictionary, "p_chip_bid", ref target.p_chip_bid, ref stringBuilder);
		ParseInt(dictionary, "p_chip_rank", ref target.p_chip_rank, ref stringBuilder);
		ParseInt(dictionary, "kill", ref target.kill, ref stringBuilder);
		ParseInt(dictionary, "skl_omega", ref target.skl_omega, ref stringBuilder);
		ParseInt(dictionary, "skl_xomega", ref target.skl_xomega, ref stringBuilder);
		ParseInt(dictionary, "pc_personalize_id", ref target.pc_personalize_id, ref stringBuilder);
		ParseString(dictionary, "guild_name", ref target.guild_name, ref stringBuilder);
		ParseInt(dictionary, "authority", ref target.authority, ref stringBuilder);
		ParseInt(dictionary, "i_bid", ref target.i_bid, ref stringBuilder);
		ParseInt(dictionary, "i_type", ref target.i_type, ref stringBuilder);
		ParseString(dictionary, "comment", ref target.comment, ref stringBuilder);
		ParseInt(dictionary, "is_g_member", ref target.is_g_member, ref stringBuilder);
		ParseInt(dictionary, "is_friend", ref target.is_friend, ref stringBuilder);
		// The last two fields recurse into array parsers for emblem and pilot chip skill entries.
		// Each parser logs its own missing-key message under "emblem" or "p_chip_skill".
		ParseStructArray_SSvEmblemList(dictionary, "emblem", ref target.emblem, ref stringBuilder);
		ParseStructArray_SSvUserPilotChipSkill(dictionary, "p_chip_skill", ref target.p_chip_skill, ref stringBuilder);
    }

    /// <summary>
    /// Single-object entry point for one friend entry, including its two nested arrays.
    /// </summary>
    public static void ParseStruct_SSvFriendList(Dictionary<string, object> dictionary, string stName, ref SSvFriendList target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvFriendList();
			Dictionary<string, object> childDictionary = (Dictionary<string, object>) dictionary[stName];
			ParseStruct_SSvFriendList_Core(childDictionary, ref target, ref stringBuilder);
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// List entry point for friend entries. Every item is a fresh instance filled in place, so
    /// entries never share field values.
    /// </summary>
    public static void ParseStructArray_SSvFriendList(Dictionary<string, object> dictionary, string stName, ref SSvFriendList[] target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			List<object> valueList = (List<object>) dictionary[stName];
			target = new SSvFriendList[valueList.Count];
			int valueIndex = 0;
			foreach (object valueObj in valueList)
			{
				target[valueIndex] = new SSvFriendList();
				Dictionary<string, object> childDictionary = (Dictionary<string, object>) valueObj;
				ParseStruct_SSvFriendList_Core(childDictionary, ref target[valueIndex], ref stringBuilder);
				valueIndex++;
			}
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

    /// <summary>
    /// Jagged entry point for friend entries. Rows are sized independently, and each cell goes
    /// through the full friend Core, including its nested arrays.
    /// </summary>
    public static void ParseStructArrayArray_SSvFriendList(Dictionary<string, object> dictionary, string stName, ref SSvFriendList[][] target, ref StringBuilder stringBuilder)
    {
		if (dictionary.ContainsKey(stName))
		{
			List<object> valueList = (List<object>) dictionary[stName];
			target = new SSvFriendList[valueList.Count][];
			int valueIndex = 0;
			foreach (List<object> valueListList in valueList)
			{
				target[valueIndex] = new SSvFriendList[valueListList.Count];
				int valueListIndex = 0;
				foreach (object valueObj in valueListList)
				{
					target[valueIndex][valueListIndex] = new SSvFriendList();
					Dictionary<string, object> childDictionary = (Dictionary<string, object>) valueObj;
					ParseStruct_SSvFriendList_Core(childDictionary, ref target[valueIndex][valueListIndex], ref stringBuilder);
					valueListIndex++;
				}
				valueIndex++;
			}
		}
		else
		{
	        stringBuilder.AppendLine("convert error " + stName);
		}

    }

}
