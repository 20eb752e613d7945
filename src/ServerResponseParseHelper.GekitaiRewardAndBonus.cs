/*
 * Converts response data that has already been decoded into nested Dictionary<string, object> and
 * List<object> values into typed reward, bonus, mission, skill and result records. Most record
 * types here have the same layers. A private _Core reader copies fields by key into a target
 * passed by ref. Around it sit a single-record parser that looks the record up under stName, an
 * array parser for a list of records and a jagged-array parser for a list of lists, and all of
 * them send each element through that type's _Core. Records that contain lists call another type's
 * array parser from their _Core, so the one StringBuilder passed down by ref collects messages
 * from the whole tree. A missing key appends a "convert error" line and leaves the target as it
 * was, while a value of the wrong shape throws from a cast.
 */
using System.Collections.Generic;
using System.Text;


public partial class ServerResponseParseHelper
{

    #region SSvGekitaiPointReward
    /// <summary>
    /// Reads the list stored under stName and replaces target with a new array of the same length,
    /// in list order, filling each element through ParseStruct_SSvGekitaiPointReward_Core. With
    /// three dictionaries in the list the result has Length 3. With an empty list it is a
    /// zero-length array and nothing is logged.
    /// </summary>
    public static void ParseStructArray_SSvGekitaiPointReward(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiPointReward[] target, ref StringBuilder stringBuilder)
    {
        // ContainsKey only proves that the key exists. A key whose value is null passes this
        // check, the cast below yields null, and reading Count then throws NullReferenceException.
        if (dictionary.ContainsKey(stName))
        {
            // The explicit cast throws InvalidCastException if the value is anything other than a
            // List<object>, for example a single dictionary where a list was expected.
            List<object> var_array = (List<object>)dictionary[stName];
            // target is reassigned before any element is read. If a later element throws, the
            // caller's variable already points at this partly filled array, and slots after the
            // failure keep their default value.
            target = new SSvGekitaiPointReward[var_array.Count];

            // i is a manual index kept in step with foreach, so entry k of the list always lands
            // in target[k].
            int i = 0;
            foreach (var var_struct in var_array)
            {
                // Each slot gets a newly constructed record before _Core writes into it. _Core
                // therefore always receives a constructed instance, never the array's default slot
                // value.
                target[i] = new SSvGekitaiPointReward();
                // Every list entry must itself be a Dictionary<string, object>. A number, string
                // or nested list throws here and ends the loop.
                Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                // Passing ref target[i] lets _Core write its fields straight into the array
                // element, with no copy back afterwards.
                ParseStruct_SSvGekitaiPointReward_Core(var_dictionary, ref target[i], ref stringBuilder);
                i++;
            }
        }
        else
        {
            // A missing key is not fatal. The message is appended, target keeps whatever the
            // caller passed in, and control returns normally so the caller's remaining fields are
            // still read.
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }

    /// <summary>
    /// Builds a jagged array from a list of lists. The outer length comes from the outer list, and
    /// each row is sized by its own inner list. For [[a, b], [], [c]] the result has three rows of
    /// lengths 2, 0 and 1.
    /// </summary>
    public static void ParseStructArrayArray_SSvGekitaiPointReward(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiPointReward[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiPointReward[var_array.Count][];

            int i = 0;
            // Because the loop variable is declared as List<object>, foreach casts each outer
            // entry. A row that is a dictionary or a scalar throws InvalidCastException, and a
            // null row throws at var_list.Count.
            foreach (List<object> var_list in var_array)
            {
                // Rows are allocated only when they are reached. If a row throws, the rows before
                // it are complete and the rows after it stay null inside the already assigned
                // target.
                target[i] = new SSvGekitaiPointReward[var_list.Count];
                // j restarts at zero for every row, and i advances only after the whole row has
                // been filled.
                int j = 0;
                foreach (var var_struct in var_list)
                {
                    target[i][j] = new SSvGekitaiPointReward();
                    Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                    ParseStruct_SSvGekitaiPointReward_Core(var_dictionary, ref target[i][j], ref stringBuilder);
                    j++;
                }
                i++;
            }
        }
        else
        {
            // Same missing-key rule as the flat parser: log the name, keep the caller's target and
            // return.
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    #endregion
    #region SSvGekitaiBattleReward
    /// <summary>
    /// Copies seven fields by key from one reward dictionary into target. Each helper reads its own
    /// key and writes its own field, so reordering these calls changes at most the order of any
    /// messages they append. Every helper gets the same builder, so field-level messages end up in
    /// the caller's log.
    /// </summary>
    private static void ParseStruct_SSvGekitaiBattleReward_Core(Dictionary<string, object> dictionary, ref SSvGekitaiBattleReward target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "box_type", ref target.box_type, ref stringBuilder);
        ParseInt(dictionary, "prize_type", ref target.prize_type, ref stringBuilder);
        ParseInt(dictionary, "prize_id", ref target.prize_id, ref stringBuilder);
        ParseInt(dictionary, "prize_num", ref target.prize_num, ref stringBuilder);
        // vparts_name is the only string in this record. Every other field goes through ParseInt.
        ParseString(dictionary, "vparts_name", ref target.vparts_name, ref stringBuilder);
        ParseInt(dictionary, "vparts_rarity", ref target.vparts_rarity, ref stringBuilder);
        ParseInt(dictionary, "vparts_equip", ref target.vparts_equip, ref stringBuilder);
    }
    /// <summary>
    /// Single-record form: the value under stName must be one dictionary, not a list. target is
    /// replaced only when the key exists and is then filled by _Core.
    /// </summary>
    public static void ParseStruct_SSvGekitaiBattleReward(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiBattleReward target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            // The new record is assigned before the cast. If the cast then fails, the caller is
            // left holding an empty record rather than its previous value.
            target = new SSvGekitaiBattleReward();
            // Throws InvalidCastException if the value under stName is a list or a scalar instead
            // of a dictionary.
            Dictionary<string, object> var_dictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGekitaiBattleReward_Core(var_dictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    /// <summary>
    /// Same list contract as the point-reward array parser.
    /// ParseStruct_SSvGekitaiBattleResultRank_Core also calls this method to fill
    /// reward_detail_list.
    /// </summary>
    public static void ParseStructArray_SSvGekitaiBattleReward(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiBattleReward[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiBattleReward[var_array.Count];

            int i = 0;
            foreach (var var_struct in var_array)
            {
                target[i] = new SSvGekitaiBattleReward();
                Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                ParseStruct_SSvGekitaiBattleReward_Core(var_dictionary, ref target[i], ref stringBuilder);
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }

    /// <summary>
    /// Jagged form for rewards. Each inner list becomes one row sized by that list's Count, and
    /// each of its entries is filled by the reward _Core.
    /// </summary>
    public static void ParseStructArrayArray_SSvGekitaiBattleReward(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiBattleReward[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiBattleReward[var_array.Count][];

            int i = 0;
            foreach (List<object> var_list in var_array)
            {
                target[i] = new SSvGekitaiBattleReward[var_list.Count];
                int j = 0;
                foreach (var var_struct in var_list)
                {
                    target[i][j] = new SSvGekitaiBattleReward();
                    Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                    ParseStruct_SSvGekitaiBattleReward_Core(var_dictionary, ref target[i][j], ref stringBuilder);
                    j++;
                }
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    #endregion
    #region SSvGekitaiBattleResultRank
    /// <summary>
    /// Reads five integers, then a nested reward list from the same dictionary.
    /// ParseStructArray_SSvGekitaiBattleReward either replaces target.reward_detail_list with a new
    /// array or, when that key is absent, appends "convert error reward_detail_list" and leaves the
    /// field unchanged.
    /// </summary>
    private static void ParseStruct_SSvGekitaiBattleResultRank_Core(Dictionary<string, object> dictionary, ref SSvGekitaiBattleResultRank target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "result_rank", ref target.result_rank, ref stringBuilder);
        // border_lower and border_upper are copied exactly as received. No check is made here that
        // one is below the other.
        ParseInt(dictionary, "border_lower", ref target.border_lower, ref stringBuilder);
        ParseInt(dictionary, "border_upper", ref target.border_upper, ref stringBuilder);
        ParseInt(dictionary, "reward_num", ref target.reward_num, ref stringBuilder);
        // box_type also appears on each reward inside reward_detail_list. The two are read from
        // different dictionaries, and nothing here compares them.
        ParseInt(dictionary, "box_type", ref target.box_type, ref stringBuilder);
        // A rank whose reward_detail_list holds two dictionaries ends with
        // reward_detail_list.Length == 2, and each element is filled by the reward _Core above.
        ParseStructArray_SSvGekitaiBattleReward(dictionary, "reward_detail_list", ref target.reward_detail_list, ref stringBuilder);
    }
    /// <summary>
    /// Looks up one rank under stName. The nested reward list inside it is handled by _Core, so
    /// this single call parses the rank together with all of its rewards.
    /// </summary>
    public static void ParseStruct_SSvGekitaiBattleResultRank(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiBattleResultRank target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvGekitaiBattleResultRank();
            Dictionary<string, object> var_dictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGekitaiBattleResultRank_Core(var_dictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    /// <summary>
    /// For a list of ranks, each rank's nested reward list is parsed in turn. A bad entry deep
    /// inside the third rank's rewards therefore ends the whole call, with the first two ranks
    /// already filled in target.
    /// </summary>
    public static void ParseStructArray_SSvGekitaiBattleResultRank(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiBattleResultRank[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiBattleResultRank[var_array.Count];

            int i = 0;
            foreach (var var_struct in var_array)
            {
                target[i] = new SSvGekitaiBattleResultRank();
                Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                ParseStruct_SSvGekitaiBattleResultRank_Core(var_dictionary, ref target[i], ref stringBuilder);
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }

    /// <summary>
    /// Each row of ranks also parses every rank's reward list. The work grows with the total number
    /// of rewards across all rows, not just with the number of ranks.
    /// </summary>
    public static void ParseStructArrayArray_SSvGekitaiBattleResultRank(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiBattleResultRank[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiBattleResultRank[var_array.Count][];

            int i = 0;
            foreach (List<object> var_list in var_array)
            {
                target[i] = new SSvGekitaiBattleResultRank[var_list.Count];
                int j = 0;
                foreach (var var_struct in var_list)
                {
                    target[i][j] = new SSvGekitaiBattleResultRank();
                    Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                    ParseStruct_SSvGekitaiBattleResultRank_Core(var_dictionary, ref target[i][j], ref stringBuilder);
                    j++;
                }
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    #endregion

    #region SSvGekitaiEntryBonusUnit
    /// <summary>
    /// Reads two integers and four strings. This record has no nested list, so it is the leaf of
    /// the entry-bonus tree that title records point to.
    /// </summary>
    private static void ParseStruct_SSvGekitaiEntryBonusUnit_Core(Dictionary<string, object> dictionary, ref SSvGekitaiEntryBonusUnit target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "bonus_id", ref target.bonus_id, ref stringBuilder);
        ParseInt(dictionary, "rarity", ref target.rarity, ref stringBuilder);
        ParseString(dictionary, "m_name", ref target.m_name, ref stringBuilder);
        ParseString(dictionary, "m_code", ref target.m_code, ref stringBuilder);
        ParseString(dictionary, "p_name", ref target.p_name, ref stringBuilder);
        ParseString(dictionary, "p_code1", ref target.p_code1, ref stringBuilder);
    }
    /// <summary>
    /// Single unit under stName. A missing key is logged and target is left unchanged. A value of
    /// the wrong shape throws from the cast below.
    /// </summary>
    public static void ParseStruct_SSvGekitaiEntryBonusUnit(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEntryBonusUnit target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvGekitaiEntryBonusUnit();
            Dictionary<string, object> var_dictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGekitaiEntryBonusUnit_Core(var_dictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    /// <summary>
    /// ParseStruct_SSvGekitaiEntryBonusTitle_Core calls this method to fill unit_list. Each list
    /// entry becomes one unit in list order, and an empty list yields a zero-length array.
    /// </summary>
    public static void ParseStructArray_SSvGekitaiEntryBonusUnit(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEntryBonusUnit[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiEntryBonusUnit[var_array.Count];

            int i = 0;
            foreach (var var_struct in var_array)
            {
                target[i] = new SSvGekitaiEntryBonusUnit();
                Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                ParseStruct_SSvGekitaiEntryBonusUnit_Core(var_dictionary, ref target[i], ref stringBuilder);
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }

    /// <summary>
    /// Jagged form for units. Each row is allocated from its own inner list's Count, so rows may
    /// differ in length.
    /// </summary>
    public static void ParseStructArrayArray_SSvGekitaiEntryBonusUnit(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEntryBonusUnit[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiEntryBonusUnit[var_array.Count][];

            int i = 0;
            foreach (List<object> var_list in var_array)
            {
                target[i] = new SSvGekitaiEntryBonusUnit[var_list.Count];
                int j = 0;
                foreach (var var_struct in var_list)
                {
                    target[i][j] = new SSvGekitaiEntryBonusUnit();
                    Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                    ParseStruct_SSvGekitaiEntryBonusUnit_Core(var_dictionary, ref target[i][j], ref stringBuilder);
                    j++;
                }
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    #endregion
    #region SSvGekitaiEntryBonusTitle
    /// <summary>
    /// A title holds its id, its name and a nested unit list.
    /// ParseStructArray_SSvGekitaiEntryBonusUnit fills unit_list, or appends "convert error
    /// unit_list" and leaves the field as it was when the key is absent.
    /// </summary>
    private static void ParseStruct_SSvGekitaiEntryBonusTitle_Core(Dictionary<string, object> dictionary, ref SSvGekitaiEntryBonusTitle target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "title_id", ref target.title_id, ref stringBuilder);
        ParseString(dictionary, "title_name", ref target.title_name, ref stringBuilder);
        // For a title whose unit_list holds four dictionaries, unit_list ends with Length 4, each
        // element read by the unit _Core.
        ParseStructArray_SSvGekitaiEntryBonusUnit(dictionary, "unit_list", ref target.unit_list, ref stringBuilder);
    }
    /// <summary>
    /// Reads one title under stName, including its whole unit list, in a single call.
    /// </summary>
    public static void ParseStruct_SSvGekitaiEntryBonusTitle(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEntryBonusTitle target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvGekitaiEntryBonusTitle();
            Dictionary<string, object> var_dictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGekitaiEntryBonusTitle_Core(var_dictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    /// <summary>
    /// Reads every title and, through _Core, each title's units. Two titles with three units each
    /// means two title reads and six unit reads, all writing to the same builder.
    /// </summary>
    public static void ParseStructArray_SSvGekitaiEntryBonusTitle(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEntryBonusTitle[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiEntryBonusTitle[var_array.Count];

            int i = 0;
            foreach (var var_struct in var_array)
            {
                target[i] = new SSvGekitaiEntryBonusTitle();
                Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                ParseStruct_SSvGekitaiEntryBonusTitle_Core(var_dictionary, ref target[i], ref stringBuilder);
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }

    /// <summary>
    /// Jagged form for titles. Every title in every row also parses its own unit_list.
    /// </summary>
    public static void ParseStructArrayArray_SSvGekitaiEntryBonusTitle(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiEntryBonusTitle[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiEntryBonusTitle[var_array.Count][];

            int i = 0;
            foreach (List<object> var_list in var_array)
            {
                target[i] = new SSvGekitaiEntryBonusTitle[var_list.Count];
                int j = 0;
                foreach (var var_struct in var_list)
                {
                    target[i][j] = new SSvGekitaiEntryBonusTitle();
                    Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                    ParseStruct_SSvGekitaiEntryBonusTitle_Core(var_dictionary, ref target[i][j], ref stringBuilder);
                    j++;
                }
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    #endregion

    #region SSvGekitaiMission
    /// <summary>
    /// Reads id, counter, status, two text fields and attr, then hands the same dictionary and
    /// builder to ParseStructArray_SSvPrizepack for the pp list. Anything that parser reports goes
    /// into the same log as this record's fields.
    /// </summary>
    private static void ParseStruct_SSvGekitaiMission_Core(Dictionary<string, object> dictionary, ref SSvGekitaiMission target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "m_id", ref target.m_id, ref stringBuilder);
        ParseInt(dictionary, "cnt", ref target.cnt, ref stringBuilder);
        ParseInt(dictionary, "status", ref target.status, ref stringBuilder);
        ParseString(dictionary, "topic", ref target.topic, ref stringBuilder);
        ParseString(dictionary, "hint", ref target.hint, ref stringBuilder);
        ParseInt(dictionary, "attr", ref target.attr, ref stringBuilder);
        // pp is the only nested list in a mission. Its elements are typed and filled by the
        // prize-pack parser, not by anything in this file.
        ParseStructArray_SSvPrizepack(dictionary, "pp", ref target.pp, ref stringBuilder);
    }
    /// <summary>
    /// Single mission under stName. target is replaced by a new mission only when the key exists.
    /// </summary>
    public static void ParseStruct_SSvGekitaiMission(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiMission target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvGekitaiMission();
            Dictionary<string, object> var_dictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGekitaiMission_Core(var_dictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    /// <summary>
    /// Each list entry becomes one mission, and each mission's pp list is parsed inside _Core.
    /// Three missions mean three separate calls to the prize-pack parser.
    /// </summary>
    public static void ParseStructArray_SSvGekitaiMission(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiMission[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiMission[var_array.Count];

            int i = 0;
            foreach (var var_struct in var_array)
            {
                target[i] = new SSvGekitaiMission();
                Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                ParseStruct_SSvGekitaiMission_Core(var_dictionary, ref target[i], ref stringBuilder);
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }

    /// <summary>
    /// Jagged form for missions. Rows are sized separately, and a failing entry leaves the later
    /// rows null.
    /// </summary>
    public static void ParseStructArrayArray_SSvGekitaiMission(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiMission[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiMission[var_array.Count][];

            int i = 0;
            foreach (List<object> var_list in var_array)
            {
                target[i] = new SSvGekitaiMission[var_list.Count];
                int j = 0;
                foreach (var var_struct in var_list)
                {
                    target[i][j] = new SSvGekitaiMission();
                    Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                    ParseStruct_SSvGekitaiMission_Core(var_dictionary, ref target[i][j], ref stringBuilder);
                    j++;
                }
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    #endregion

    #region SSvGekitaiSkillBonusDetail
    /// <summary>
    /// Reads two integers and four strings for one detail entry. There is no nested list, so this
    /// reader does not call any other parser.
    /// </summary>
    private static void ParseStruct_SSvGekitaiSkillBonusDetail_Core(Dictionary<string, object> dictionary, ref SSvGekitaiSkillBonusDetail target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "skill_id", ref target.skill_id, ref stringBuilder);
        ParseInt(dictionary, "border", ref target.border, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseString(dictionary, "image", ref target.image, ref stringBuilder);
        ParseString(dictionary, "icon", ref target.icon, ref stringBuilder);
        ParseString(dictionary, "detail", ref target.detail, ref stringBuilder);
    }
    /// <summary>
    /// Single detail under stName. The value must be a dictionary, or the cast below throws.
    /// </summary>
    public static void ParseStruct_SSvGekitaiSkillBonusDetail(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiSkillBonusDetail target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvGekitaiSkillBonusDetail();
            Dictionary<string, object> var_dictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGekitaiSkillBonusDetail_Core(var_dictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    /// <summary>
    /// ParseStruct_SSvGekitaiSkillBonus_Core calls this method to fill detail_list. Details keep
    /// the order in which they appear in the list.
    /// </summary>
    public static void ParseStructArray_SSvGekitaiSkillBonusDetail(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiSkillBonusDetail[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiSkillBonusDetail[var_array.Count];

            int i = 0;
            foreach (var var_struct in var_array)
            {
                target[i] = new SSvGekitaiSkillBonusDetail();
                Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                ParseStruct_SSvGekitaiSkillBonusDetail_Core(var_dictionary, ref target[i], ref stringBuilder);
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }

    /// <summary>
    /// Jagged form for skill details, one row per inner list.
    /// </summary>
    public static void ParseStructArrayArray_SSvGekitaiSkillBonusDetail(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiSkillBonusDetail[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiSkillBonusDetail[var_array.Count][];

            int i = 0;
            foreach (List<object> var_list in var_array)
            {
                target[i] = new SSvGekitaiSkillBonusDetail[var_list.Count];
                int j = 0;
                foreach (var var_struct in var_list)
                {
                    target[i][j] = new SSvGekitaiSkillBonusDetail();
                    Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                    ParseStruct_SSvGekitaiSkillBonusDetail_Core(var_dictionary, ref target[i][j], ref stringBuilder);
                    j++;
                }
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    #endregion
    #region SSvGekitaiSkillBonus
    /// <summary>
    /// Reads group_id and key_skill, then fills detail_list through the detail array parser above,
    /// so each skill bonus owns its own details array.
    /// </summary>
    private static void ParseStruct_SSvGekitaiSkillBonus_Core(Dictionary<string, object> dictionary, ref SSvGekitaiSkillBonus target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "group_id", ref target.group_id, ref stringBuilder);
        ParseString(dictionary, "key_skill", ref target.key_skill, ref stringBuilder);
        ParseStructArray_SSvGekitaiSkillBonusDetail(dictionary, "detail_list", ref target.detail_list, ref stringBuilder);
    }
    public static void ParseStruct_SSvGekitaiSkillBonus(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiSkillBonus target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvGekitaiSkillBonus();
            Dictionary<string, object> var_dictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGekitaiSkillBonus_Core(var_dictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    /// <summary>
    /// Example: a list of two skill bonuses with three and one details produces target.Length 2,
    /// whose detail_list lengths are 3 and 1.
    /// </summary>
    public static void ParseStructArray_SSvGekitaiSkillBonus(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiSkillBonus[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiSkillBonus[var_array.Count];

            int i = 0;
            foreach (var var_struct in var_array)
            {
                target[i] = new SSvGekitaiSkillBonus();
                Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                ParseStruct_SSvGekitaiSkillBonus_Core(var_dictionary, ref target[i], ref stringBuilder);
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }

    /// <summary>
    /// Jagged form for skill bonuses. Each element also parses its own detail_list, so a bad detail
    /// ends the whole jagged parse.
    /// </summary>
    public static void ParseStructArrayArray_SSvGekitaiSkillBonus(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiSkillBonus[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiSkillBonus[var_array.Count][];

            int i = 0;
            foreach (List<object> var_list in var_array)
            {
                target[i] = new SSvGekitaiSkillBonus[var_list.Count];
                int j = 0;
                foreach (var var_struct in var_list)
                {
                    target[i][j] = new SSvGekitaiSkillBonus();
                    Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                    ParseStruct_SSvGekitaiSkillBonus_Core(var_dictionary, ref target[i][j], ref stringBuilder);
                    j++;
                }
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    #endregion
    #region SSvGekitaiUnitInfo
    /// <summary>
    /// uid and last_time are read with ParseLong into 64-bit fields, while restart_time goes
    /// through ParseInt. A field's type and its helper have to change together, because each helper
    /// writes through a ref of its own type.
    /// </summary>
    private static void ParseStruct_SSvGekitaiUnitInfo_Core(Dictionary<string, object> dictionary, ref SSvGekitaiUnitInfo target, ref StringBuilder stringBuilder)
    {
        ParseLong(dictionary, "uid", ref target.uid, ref stringBuilder);
        ParseLong(dictionary, "last_time", ref target.last_time, ref stringBuilder);
        ParseInt(dictionary, "restart_time", ref target.restart_time, ref stringBuilder);
    }
    /// <summary>
    /// Single unit-info record under stName. A missing key is logged and target keeps its previous
    /// value.
    /// </summary>
    public static void ParseStruct_SSvGekitaiUnitInfo(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiUnitInfo target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvGekitaiUnitInfo();
            Dictionary<string, object> var_dictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGekitaiUnitInfo_Core(var_dictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    /// <summary>
    /// Each list entry becomes one unit-info record in list order. An empty list yields a
    /// zero-length array and no message.
    /// </summary>
    public static void ParseStructArray_SSvGekitaiUnitInfo(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiUnitInfo[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiUnitInfo[var_array.Count];

            int i = 0;
            foreach (var var_struct in var_array)
            {
                target[i] = new SSvGekitaiUnitInfo();
                Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                ParseStruct_SSvGekitaiUnitInfo_Core(var_dictionary, ref target[i], ref stringBuilder);
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }

    /// <summary>
    /// Jagged form for unit-info records. The outer length follows the outer list, and each row
    /// follows its own inner list.
    /// </summary>
    public static void ParseStructArrayArray_SSvGekitaiUnitInfo(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiUnitInfo[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiUnitInfo[var_array.Count][];

            int i = 0;
            foreach (List<object> var_list in var_array)
            {
                target[i] = new SSvGekitaiUnitInfo[var_list.Count];
                int j = 0;
                foreach (var var_struct in var_list)
                {
                    target[i][j] = new SSvGekitaiUnitInfo();
                    Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                    ParseStruct_SSvGekitaiUnitInfo_Core(var_dictionary, ref target[i][j], ref stringBuilder);
                    j++;
                }
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    #endregion


    #region SSvGekitaiResultInfoBase
    /// <summary>
    /// user_hp_max is read as an int but enemy_hp as a long, so enemy_hp can hold values beyond the
    /// 32-bit range that user_hp_max is limited to.
    /// </summary>
    private static void ParseStruct_SSvGekitaiResultInfoBase_Core(Dictionary<string, object> dictionary, ref SSvGekitaiResultInfoBase target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "user_hp_max", ref target.user_hp_max, ref stringBuilder);
        ParseLong(dictionary, "enemy_hp", ref target.enemy_hp, ref stringBuilder);
    }
    /// <summary>
    /// Single result record under stName. The new record is assigned before the cast, so a wrongly
    /// shaped value leaves target holding an empty record.
    /// </summary>
    public static void ParseStruct_SSvGekitaiResultInfoBase(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiResultInfoBase target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvGekitaiResultInfoBase();
            Dictionary<string, object> var_dictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGekitaiResultInfoBase_Core(var_dictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    /// <summary>
    /// Each list entry becomes one result record. target is replaced before any entry is read, so a
    /// failure leaves a partly filled array with the caller.
    /// </summary>
    public static void ParseStructArray_SSvGekitaiResultInfoBase(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiResultInfoBase[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiResultInfoBase[var_array.Count];

            int i = 0;
            foreach (var var_struct in var_array)
            {
                target[i] = new SSvGekitaiResultInfoBase();
                Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                ParseStruct_SSvGekitaiResultInfoBase_Core(var_dictionary, ref target[i], ref stringBuilder);
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }

    /// <summary>
    /// Jagged form for result records. For [[a], [b, c]] the result has two rows of lengths 1 and
    /// 2.
    /// </summary>
    public static void ParseStructArrayArray_SSvGekitaiResultInfoBase(Dictionary<string, object> dictionary, string stName, ref SSvGekitaiResultInfoBase[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> var_array = (List<object>)dictionary[stName];
            target = new SSvGekitaiResultInfoBase[var_array.Count][];

            int i = 0;
            foreach (List<object> var_list in var_array)
            {
                target[i] = new SSvGekitaiResultInfoBase[var_list.Count];
                int j = 0;
                foreach (var var_struct in var_list)
                {
                    target[i][j] = new SSvGekitaiResultInfoBase();
                    Dictionary<string, object> var_dictionary = (Dictionary<string, object>)var_struct;
                    ParseStruct_SSvGekitaiResultInfoBase_Core(var_dictionary, ref target[i][j], ref stringBuilder);
                    j++;
                }
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
            return;
        }
    }
    #endregion
}
