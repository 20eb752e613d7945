public partial class ServerResponseParseHelper
{
    /// <summary>
    /// Fills one unit from a dictionary that is already the unit's own object, not its parent; the
    /// public wrappers below look up the key and allocate target first. Each helper call writes
    /// through ref straight into one field of target. Every call shares the one stringBuilder, so
    /// any lines the helpers append show up in the order of these calls.
    /// </summary>
    private static void ParseStruct_SSvUnit_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvUnit target, ref System.Text.StringBuilder stringBuilder)
    {
        // Each helper matches the field's declared type (byte here, long for uid, int for bid),
        // because a ref argument must have exactly the parameter's type. If a field's type on the
        // target changes, the helper called here must change with it.
        ParseByte(dictionary, "posi", ref target.posi, ref stringBuilder);
        ParseLong(dictionary, "uid", ref target.uid, ref stringBuilder);
        ParseInt(dictionary, "bid", ref target.bid, ref stringBuilder);
        ParseByte(dictionary, "is_lock", ref target.is_lock, ref stringBuilder);
        ParseInt(dictionary, "lv", ref target.lv, ref stringBuilder);
        ParseByte(dictionary, "limit", ref target.limit, ref stringBuilder);
        // The p_ and m_ keys form two parallel groups of hp, atk, def and agi, all read as int.
        // The cstm_ group below uses the same four stat names but is read as bytes.
        ParseInt(dictionary, "p_hp", ref target.p_hp, ref stringBuilder);
        ParseInt(dictionary, "p_atk", ref target.p_atk, ref stringBuilder);
        ParseInt(dictionary, "p_def", ref target.p_def, ref stringBuilder);
        ParseInt(dictionary, "p_agi", ref target.p_agi, ref stringBuilder);
        ParseInt(dictionary, "m_hp", ref target.m_hp, ref stringBuilder);
        ParseInt(dictionary, "m_atk", ref target.m_atk, ref stringBuilder);
        ParseInt(dictionary, "m_def", ref target.m_def, ref stringBuilder);
        ParseInt(dictionary, "m_agi", ref target.m_agi, ref stringBuilder);
        ParseByte(dictionary, "cstm_hp", ref target.cstm_hp, ref stringBuilder);
        ParseByte(dictionary, "cstm_atk", ref target.cstm_atk, ref stringBuilder);
        ParseByte(dictionary, "cstm_def", ref target.cstm_def, ref stringBuilder);
        ParseByte(dictionary, "cstm_agi", ref target.cstm_agi, ref stringBuilder);
        ParseInt(dictionary, "total", ref target.total, ref stringBuilder);
        ParseInt(dictionary, "exp", ref target.exp, ref stringBuilder);
        // Level keys come in three numbered groups (f, fa, m). Adding a fourth slot means adding
        // one call to each group and the matching field on the target.
        ParseInt(dictionary, "f1_lv", ref target.f1_lv, ref stringBuilder);
        ParseInt(dictionary, "f2_lv", ref target.f2_lv, ref stringBuilder);
        ParseInt(dictionary, "f3_lv", ref target.f3_lv, ref stringBuilder);
        ParseInt(dictionary, "fa1_lv", ref target.fa1_lv, ref stringBuilder);
        ParseInt(dictionary, "fa2_lv", ref target.fa2_lv, ref stringBuilder);
        ParseInt(dictionary, "fa3_lv", ref target.fa3_lv, ref stringBuilder);
        ParseInt(dictionary, "m1_lv", ref target.m1_lv, ref stringBuilder);
        ParseInt(dictionary, "m2_lv", ref target.m2_lv, ref stringBuilder);
        ParseInt(dictionary, "m3_lv", ref target.m3_lv, ref stringBuilder);
        ParseInt(dictionary, "m1_exp", ref target.m1_exp, ref stringBuilder);
        ParseInt(dictionary, "m2_exp", ref target.m2_exp, ref stringBuilder);
        ParseInt(dictionary, "m3_exp", ref target.m3_exp, ref stringBuilder);
        ParseInt(dictionary, "btl_finish", ref target.btl_finish, ref stringBuilder);
        ParseInt(dictionary, "btl_mind", ref target.btl_mind, ref stringBuilder);
        ParseInt(dictionary, "arn_finish", ref target.arn_finish, ref stringBuilder);
        ParseInt(dictionary, "arn_mind", ref target.arn_mind, ref stringBuilder);
        ParseInt(dictionary, "bns1", ref target.bns1, ref stringBuilder);
        ParseInt(dictionary, "bns2", ref target.bns2, ref stringBuilder);
        ParseInt(dictionary, "bns3", ref target.bns3, ref stringBuilder);
        // The four u_flg keys and c_seq are read as bytes, unlike most counters in this method,
        // which are ints.
        ParseByte(dictionary, "u1_flg", ref target.u1_flg, ref stringBuilder);
        ParseByte(dictionary, "u2_flg", ref target.u2_flg, ref stringBuilder);
        ParseByte(dictionary, "u3_flg", ref target.u3_flg, ref stringBuilder);
        ParseByte(dictionary, "u4_flg", ref target.u4_flg, ref stringBuilder);
        ParseByte(dictionary, "c_seq", ref target.c_seq, ref stringBuilder);
        // The p1 to p3 slots are spread across three parallel key groups (uid as long, bid and lk
        // as int). Each slot index needs one call in every group.
        ParseLong(dictionary, "p1_uid", ref target.p1_uid, ref stringBuilder);
        ParseLong(dictionary, "p2_uid", ref target.p2_uid, ref stringBuilder);
        ParseLong(dictionary, "p3_uid", ref target.p3_uid, ref stringBuilder);
        ParseInt(dictionary, "p1_bid", ref target.p1_bid, ref stringBuilder);
        ParseInt(dictionary, "p2_bid", ref target.p2_bid, ref stringBuilder);
        ParseInt(dictionary, "p3_bid", ref target.p3_bid, ref stringBuilder);
        ParseInt(dictionary, "p1_lk", ref target.p1_lk, ref stringBuilder);
        ParseInt(dictionary, "p2_lk", ref target.p2_lk, ref stringBuilder);
        ParseInt(dictionary, "p3_lk", ref target.p3_lk, ref stringBuilder);
        ParseLong(dictionary, "p_chip_uid", ref target.p_chip_uid, ref stringBuilder);
        ParseInt(dictionary, "p_chip_bid", ref target.p_chip_bid, ref stringBuilder);
        // kill is also read by the captain parser further down, but the two calls write into
        // different target types.
        ParseInt(dictionary, "kill", ref target.kill, ref stringBuilder);
        ParseInt(dictionary, "v_hp", ref target.v_hp, ref stringBuilder);
        ParseInt(dictionary, "v_atk", ref target.v_atk, ref stringBuilder);
        ParseInt(dictionary, "v_def", ref target.v_def, ref stringBuilder);
        ParseInt(dictionary, "v_agi", ref target.v_agi, ref stringBuilder);
        // The v_ keys switch from ParseInt to ParseFloat here. So v_crt through v_guard fill float
        // fields, while v_hp through v_agi just above fill int fields.
        ParseFloat(dictionary, "v_crt", ref target.v_crt, ref stringBuilder);
        ParseFloat(dictionary, "v_crt_dmg", ref target.v_crt_dmg, ref stringBuilder);
        ParseFloat(dictionary, "v_anm", ref target.v_anm, ref stringBuilder);
        ParseFloat(dictionary, "v_anm_rst", ref target.v_anm_rst, ref stringBuilder);
        ParseFloat(dictionary, "v_hit", ref target.v_hit, ref stringBuilder);
        ParseFloat(dictionary, "v_avoid", ref target.v_avoid, ref stringBuilder);
        ParseFloat(dictionary, "v_guard", ref target.v_guard, ref stringBuilder);
        // v_list is a nested list handed to the array wrapper for arena parts, which looks up
        // "v_list" in this unit's dictionary itself. If the key is missing, that wrapper logs
        // "convert error v_list" and leaves target.v_list as it is in the fresh unit the caller
        // just made.
        ParseStructArray_SSvCardArenaParts(dictionary, "v_list", ref target.v_list, ref stringBuilder);
        // chip is a single nested object. Its wrapper receives this unit's dictionary and the key
        // name, not the inner object, and does its own lookup.
        ParseStruct_SSvInventoryPilotChip(dictionary, "chip", ref target.chip, ref stringBuilder);
        // The two skl_ keys are the last fields read. A caller reading the log sees problems with
        // them only after those of every field above, nested parts included.
        ParseInt(dictionary, "skl_omega", ref target.skl_omega, ref stringBuilder);
        ParseInt(dictionary, "skl_xomega", ref target.skl_xomega, ref stringBuilder);
    }

    /// <summary>
    /// Reads the unit stored under stName in a parent dictionary. Example: for parent {"unit":
    /// {...}} and stName "unit", target becomes a new SSvUnit filled from the inner object. For a
    /// parent without "unit", target is left untouched and "convert error unit" is added to the
    /// log.
    /// </summary>
    public static void ParseStruct_SSvUnit(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvUnit target, ref System.Text.StringBuilder stringBuilder)
    {
        // A null stName makes ContainsKey throw ArgumentNullException. A key that is present but
        // maps to null passes this check.
        if (dictionary.ContainsKey(stName))
        {
            // target is replaced with a new instance before parsing, so no field of the caller's
            // earlier value carries over into the result.
            target = new SSvUnit();
            // This is a direct cast. A value that is not a Dictionary<string, object> throws
            // InvalidCastException, and a null value passes through as null into the core call.
            System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvUnit_Core(stDic, ref target, ref stringBuilder);
        }
        else
        {
            // A missing key is only logged, never thrown, so a caller must check stringBuilder to
            // learn that target was not filled.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds one unit per element of the list stored under stName, keeping list order. Example: a
    /// list of three objects gives an array of length 3, filled at indexes 0, 1 and 2. An empty
    /// list gives a zero-length array, not null.
    /// </summary>
    public static void ParseStructArray_SSvUnit(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvUnit[] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            // If the key maps to null, this cast yields null and the Count read on the next line
            // throws NullReferenceException.
            System.Collections.Generic.List<object> dicList = (System.Collections.Generic.List<object>)dictionary[stName];
            // The caller's array is replaced, not reused or resized. Any reference the caller kept
            // to the old array still sees the old contents.
            target = new SSvUnit[dicList.Count];
            // foreach gives no position, so index tracks the slot. It is incremented once after
            // each element so that slots stay aligned with list positions.
            int index = 0;
            foreach (object listElice in dicList)
            {
                // The slot gets a new instance before the core method writes into it through ref
                // target[index], so each element starts from fresh defaults.
                target[index] = new SSvUnit();
                // Every element must itself be a Dictionary<string, object>. Any other element
                // throws InvalidCastException partway through, leaving target already replaced,
                // with the remaining slots at their default value.
                System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)listElice;
                ParseStruct_SSvUnit_Core(stDic, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            // The log line has the same form as in the single-object case, so the log alone does
            // not show whether an object or a list was expected under stName.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Parses a jagged array, where the value under stName is a list of lists of unit objects.
    /// Example: [[a, b], []] gives target of length 2; the first row holds 2 units and the second
    /// is an empty array. Rows may differ in length.
    /// </summary>
    public static void ParseStructArrayArray_SSvUnit(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvUnit[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            // The outer list sets only the number of rows; each row's length comes from its own
            // inner list.
            System.Collections.Generic.List<object> dicListList = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvUnit[dicListList.Count][];
            int index = 0;
            // Because the foreach variable is typed List<object>, each outer element is cast. A
            // non-list row throws InvalidCastException. A null row makes dicList null, so reading
            // its Count below throws NullReferenceException.
            foreach (System.Collections.Generic.List<object> dicList in dicListList)
            {
                target[index] = new SSvUnit[dicList.Count];
                // elice restarts at 0 for every row, while index advances once per row; together
                // they address each cell exactly once.
                int elice = 0;
                foreach (object listElice in dicList)
                {
                    target[index][elice] = new SSvUnit();
                    System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)listElice;
                    // ref target[index][elice] points into the row array, so the core method fills
                    // the element in place and needs no copy back.
                    ParseStruct_SSvUnit_Core(stDic, ref target[index][elice], ref stringBuilder);
                    ++elice;
                }
                ++index;
            }
        }
        else
        {
            // When the key is missing, target keeps whatever jagged array the caller passed in,
            // including null.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills one arena part from its own dictionary. The unit parser reaches it through the v_list
    /// array wrapper, so any change to these keys also changes how every unit's v_list is read.
    /// </summary>
    private static void ParseStruct_SSvCardArenaParts_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvCardArenaParts target, ref System.Text.StringBuilder stringBuilder)
    {
        ParseLong(dictionary, "uid", ref target.uid, ref stringBuilder);
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "lv", ref target.lv, ref stringBuilder);
        // name is the only field in this method read with ParseString; every other value here is
        // numeric.
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "equip", ref target.equip, ref stringBuilder);
        ParseInt(dictionary, "rarity", ref target.rarity, ref stringBuilder);
        ParseInt(dictionary, "attr", ref target.attr, ref stringBuilder);
        ParseInt(dictionary, "a_num", ref target.a_num, ref stringBuilder);
        ParseInt(dictionary, "a_type", ref target.a_type, ref stringBuilder);
        // a_val is read as float, while a_num and a_type just above are ints.
        ParseFloat(dictionary, "a_val", ref target.a_val, ref stringBuilder);
    }

    /// <summary>
    /// Reads a single arena part under stName with the same lookup, allocate and parse steps as the
    /// unit wrapper. The unit parser itself uses the array form, not this one.
    /// </summary>
    public static void ParseStruct_SSvCardArenaParts(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvCardArenaParts target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvCardArenaParts();
            System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvCardArenaParts_Core(stDic, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// The unit parser calls this for v_list. Each list entry becomes one part, in list order.
    /// Example: a v_list of two objects gives a two-element array with entries 0 and 1 filled.
    /// </summary>
    public static void ParseStructArray_SSvCardArenaParts(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvCardArenaParts[] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            System.Collections.Generic.List<object> dicList = (System.Collections.Generic.List<object>)dictionary[stName];
            // A unit whose v_list is an empty list ends up with a zero-length array here, not
            // null. So null in v_list can only mean the key was absent or the constructor left it
            // null.
            target = new SSvCardArenaParts[dicList.Count];
            int index = 0;
            foreach (object listElice in dicList)
            {
                target[index] = new SSvCardArenaParts();
                System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)listElice;
                ParseStruct_SSvCardArenaParts_Core(stDic, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged form for arena parts, with the same row and cell handling as the unit version above,
    /// including the casts on each row and cell.
    /// </summary>
    public static void ParseStructArrayArray_SSvCardArenaParts(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvCardArenaParts[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            System.Collections.Generic.List<object> dicListList = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvCardArenaParts[dicListList.Count][];
            int index = 0;
            // A row that is not a List<object> throws InvalidCastException during the foreach.
            // Rows already built stay in target, which has already been replaced.
            foreach (System.Collections.Generic.List<object> dicList in dicListList)
            {
                target[index] = new SSvCardArenaParts[dicList.Count];
                int elice = 0;
                foreach (object listElice in dicList)
                {
                    target[index][elice] = new SSvCardArenaParts();
                    System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)listElice;
                    ParseStruct_SSvCardArenaParts_Core(stDic, ref target[index][elice], ref stringBuilder);
                    ++elice;
                }
                ++index;
            }
        }
        else
        {
            // A missing key leaves the caller's jagged array unchanged and adds one log line
            // naming stName.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills one captain from its own dictionary. It uses some of the unit's key names (uid, bid,
    /// is_lock, lv, limit, exp, kill) but writes them into SSvCaptain fields. skl_lv is read here
    /// and not by the unit parser.
    /// </summary>
    private static void ParseStruct_SSvCaptain_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvCaptain target, ref System.Text.StringBuilder stringBuilder)
    {
        ParseLong(dictionary, "uid", ref target.uid, ref stringBuilder);
        ParseInt(dictionary, "bid", ref target.bid, ref stringBuilder);
        ParseByte(dictionary, "is_lock", ref target.is_lock, ref stringBuilder);
        ParseInt(dictionary, "lv", ref target.lv, ref stringBuilder);
        ParseByte(dictionary, "limit", ref target.limit, ref stringBuilder);
        ParseInt(dictionary, "exp", ref target.exp, ref stringBuilder);
        ParseInt(dictionary, "skl_lv", ref target.skl_lv, ref stringBuilder);
        ParseInt(dictionary, "kill", ref target.kill, ref stringBuilder);
    }

    /// <summary>
    /// Reads one captain under stName. When the key is present, the caller's target is always
    /// replaced with a new instance, even if parsing of single fields reports errors.
    /// </summary>
    public static void ParseStruct_SSvCaptain(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvCaptain target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvCaptain();
            System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvCaptain_Core(stDic, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds one captain per list element, in list order. An empty list gives a zero-length array.
    /// </summary>
    public static void ParseStructArray_SSvCaptain(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvCaptain[] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            System.Collections.Generic.List<object> dicList = (System.Collections.Generic.List<object>)dictionary[stName];
            // The new array is sized from the list's Count before any element is parsed, so a cast
            // failure partway leaves later slots at their default value.
            target = new SSvCaptain[dicList.Count];
            int index = 0;
            foreach (object listElice in dicList)
            {
                target[index] = new SSvCaptain();
                System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)listElice;
                ParseStruct_SSvCaptain_Core(stDic, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged form for captains. Example: [[x], [y, z]] gives two rows of lengths 1 and 2.
    /// </summary>
    public static void ParseStructArrayArray_SSvCaptain(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvCaptain[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            System.Collections.Generic.List<object> dicListList = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvCaptain[dicListList.Count][];
            int index = 0;
            // Each row must be a List<object>; a non-list or null row stops the parse with an
            // exception.
            foreach (System.Collections.Generic.List<object> dicList in dicListList)
            {
                target[index] = new SSvCaptain[dicList.Count];
                int elice = 0;
                foreach (object listElice in dicList)
                {
                    target[index][elice] = new SSvCaptain();
                    System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)listElice;
                    ParseStruct_SSvCaptain_Core(stDic, ref target[index][elice], ref stringBuilder);
                    ++elice;
                }
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills one support entry. Its stat keys are plain hp, atk, def and agi, without the p_ and m_
    /// prefixes that the unit parser uses. posi is read as a byte, as in the unit parser.
    /// </summary>
    private static void ParseStruct_SSvSupport_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvSupport target, ref System.Text.StringBuilder stringBuilder)
    {
        ParseByte(dictionary, "posi", ref target.posi, ref stringBuilder);
        ParseLong(dictionary, "uid", ref target.uid, ref stringBuilder);
        ParseInt(dictionary, "bid", ref target.bid, ref stringBuilder);
        ParseByte(dictionary, "is_lock", ref target.is_lock, ref stringBuilder);
        // skl_lv is the only level-like key read here; there is no lv key for supports.
        ParseInt(dictionary, "skl_lv", ref target.skl_lv, ref stringBuilder);
        ParseInt(dictionary, "hp", ref target.hp, ref stringBuilder);
        ParseInt(dictionary, "atk", ref target.atk, ref stringBuilder);
        ParseInt(dictionary, "def", ref target.def, ref stringBuilder);
        ParseInt(dictionary, "agi", ref target.agi, ref stringBuilder);
    }

    /// <summary>
    /// Reads one support under stName, replacing target only when the key exists.
    /// </summary>
    public static void ParseStruct_SSvSupport(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSupport target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvSupport();
            System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvSupport_Core(stDic, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds one support per list element, in list order; each slot is parsed in place through
    /// ref.
    /// </summary>
    public static void ParseStructArray_SSvSupport(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSupport[] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            System.Collections.Generic.List<object> dicList = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvSupport[dicList.Count];
            int index = 0;
            foreach (object listElice in dicList)
            {
                target[index] = new SSvSupport();
                System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)listElice;
                ParseStruct_SSvSupport_Core(stDic, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged form for supports. Each row is sized from its own inner list, so rows can have
    /// different lengths.
    /// </summary>
    public static void ParseStructArrayArray_SSvSupport(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvSupport[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            System.Collections.Generic.List<object> dicListList = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvSupport[dicListList.Count][];
            int index = 0;
            // A null row makes dicList null, so reading its Count below throws
            // NullReferenceException.
            foreach (System.Collections.Generic.List<object> dicList in dicListList)
            {
                target[index] = new SSvSupport[dicList.Count];
                int elice = 0;
                foreach (object listElice in dicList)
                {
                    target[index][elice] = new SSvSupport();
                    System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)listElice;
                    ParseStruct_SSvSupport_Core(stDic, ref target[index][elice], ref stringBuilder);
                    ++elice;
                }
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills one reinforce card. Only three keys are read: uid as long, bid as int and is_lock as
    /// byte.
    /// </summary>
    private static void ParseStruct_SSvReinforceCard_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvReinforceCard target, ref System.Text.StringBuilder stringBuilder)
    {
        ParseLong(dictionary, "uid", ref target.uid, ref stringBuilder);
        ParseInt(dictionary, "bid", ref target.bid, ref stringBuilder);
        ParseByte(dictionary, "is_lock", ref target.is_lock, ref stringBuilder);
    }

    /// <summary>
    /// Reads one reinforce card under stName. A missing key leaves target untouched and adds one
    /// log line.
    /// </summary>
    public static void ParseStruct_SSvReinforceCard(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvReinforceCard target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvReinforceCard();
            System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvReinforceCard_Core(stDic, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds one reinforce card per list element, in list order. Example: three objects give an
    /// array of length 3.
    /// </summary>
    public static void ParseStructArray_SSvReinforceCard(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvReinforceCard[] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            System.Collections.Generic.List<object> dicList = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvReinforceCard[dicList.Count];
            int index = 0;
            foreach (object listElice in dicList)
            {
                target[index] = new SSvReinforceCard();
                System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)listElice;
                ParseStruct_SSvReinforceCard_Core(stDic, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged form for reinforce cards, with the same per-row and per-cell casts as the other
    /// jagged parsers here.
    /// </summary>
    public static void ParseStructArrayArray_SSvReinforceCard(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvReinforceCard[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            System.Collections.Generic.List<object> dicListList = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvReinforceCard[dicListList.Count][];
            int index = 0;
            foreach (System.Collections.Generic.List<object> dicList in dicListList)
            {
                target[index] = new SSvReinforceCard[dicList.Count];
                int elice = 0;
                foreach (object listElice in dicList)
                {
                    target[index][elice] = new SSvReinforceCard();
                    System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)listElice;
                    ParseStruct_SSvReinforceCard_Core(stDic, ref target[index][elice], ref stringBuilder);
                    ++elice;
                }
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills one combine evolve entry: evolve_id as int, then five separate long arrays read by
    /// ParseLongArray. The mat keys are independent, so adding a sixth needs its own call and
    /// field.
    /// </summary>
    private static void ParseStruct_SSvCombineEvolveList_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvCombineEvolveList target, ref System.Text.StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "evolve_id", ref target.evolve_id, ref stringBuilder);
        ParseLongArray(dictionary, "mat1", ref target.mat1, ref stringBuilder);
        ParseLongArray(dictionary, "mat2", ref target.mat2, ref stringBuilder);
        ParseLongArray(dictionary, "mat3", ref target.mat3, ref stringBuilder);
        ParseLongArray(dictionary, "mat4", ref target.mat4, ref stringBuilder);
        ParseLongArray(dictionary, "mat5", ref target.mat5, ref stringBuilder);
    }

    /// <summary>
    /// Reads one combine evolve entry under stName. The fresh instance means no mat array from the
    /// caller's earlier value is carried over.
    /// </summary>
    public static void ParseStruct_SSvCombineEvolveList(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvCombineEvolveList target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvCombineEvolveList();
            System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvCombineEvolveList_Core(stDic, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds one combine evolve entry per list element, in list order. An empty list gives a
    /// zero-length array.
    /// </summary>
    public static void ParseStructArray_SSvCombineEvolveList(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvCombineEvolveList[] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            System.Collections.Generic.List<object> dicList = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvCombineEvolveList[dicList.Count];
            int index = 0;
            foreach (object listElice in dicList)
            {
                target[index] = new SSvCombineEvolveList();
                System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)listElice;
                ParseStruct_SSvCombineEvolveList_Core(stDic, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged form for combine evolve entries. Rows come from the outer list and cells from each
    /// inner list.
    /// </summary>
    public static void ParseStructArrayArray_SSvCombineEvolveList(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvCombineEvolveList[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            System.Collections.Generic.List<object> dicListList = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvCombineEvolveList[dicListList.Count][];
            int index = 0;
            foreach (System.Collections.Generic.List<object> dicList in dicListList)
            {
                target[index] = new SSvCombineEvolveList[dicList.Count];
                int elice = 0;
                foreach (object listElice in dicList)
                {
                    target[index][elice] = new SSvCombineEvolveList();
                    System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)listElice;
                    ParseStruct_SSvCombineEvolveList_Core(stDic, ref target[index][elice], ref stringBuilder);
                    ++elice;
                }
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills one album reward: a title string, then the prize list. The prize array wrapper
    /// receives this reward's dictionary and looks up "prize" itself, so a missing prize key is
    /// logged by that wrapper.
    /// </summary>
    private static void ParseStruct_SSvAlbumReward_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvAlbumReward target, ref System.Text.StringBuilder stringBuilder)
    {
        ParseString(dictionary, "title", ref target.title, ref stringBuilder);
        ParseStructArray_SSvPrize(dictionary, "prize", ref target.prize, ref stringBuilder);
    }

    /// <summary>
    /// Reads one album reward under stName. The reward and its nested prizes log into the same
    /// stringBuilder.
    /// </summary>
    public static void ParseStruct_SSvAlbumReward(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvAlbumReward target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvAlbumReward();
            System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvAlbumReward_Core(stDic, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds one album reward per list element, in list order. Each element's prizes are parsed by
    /// the nested call inside the core method.
    /// </summary>
    public static void ParseStructArray_SSvAlbumReward(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvAlbumReward[] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            System.Collections.Generic.List<object> dicList = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvAlbumReward[dicList.Count];
            int index = 0;
            foreach (object listElice in dicList)
            {
                target[index] = new SSvAlbumReward();
                System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)listElice;
                ParseStruct_SSvAlbumReward_Core(stDic, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged form for album rewards. Example: [[r1], []] gives one row with one reward and one
    /// empty row.
    /// </summary>
    public static void ParseStructArrayArray_SSvAlbumReward(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvAlbumReward[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            System.Collections.Generic.List<object> dicListList = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvAlbumReward[dicListList.Count][];
            int index = 0;
            foreach (System.Collections.Generic.List<object> dicList in dicListList)
            {
                target[index] = new SSvAlbumReward[dicList.Count];
                int elice = 0;
                foreach (object listElice in dicList)
                {
                    target[index][elice] = new SSvAlbumReward();
                    System.Collections.Generic.Dictionary<string, object> stDic = (System.Collections.Generic.Dictionary<string, object>)listElice;
                    ParseStruct_SSvAlbumReward_Core(stDic, ref target[index][elice], ref stringBuilder);
                    ++elice;
                }
                ++index;
            }
        }
        else
        {
            // A missing key leaves target as the caller passed it and adds one line naming stName
            // to the shared log.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
}
