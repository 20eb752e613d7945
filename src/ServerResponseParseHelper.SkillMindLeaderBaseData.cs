/*
 * Converts server data that has already been deserialized into nested Dictionary<string, object>
 * and List<object> values into six data types. For each type, every named key is copied into the
 * matching field through the shared ParseInt, ParseFloat, ParseByte and ParseString helpers. Each
 * type gets a private _Core that fills one instance from one dictionary, plus public single, array
 * and array-of-arrays methods. Those public methods look up stName, allocate the result and feed
 * each dictionary to _Core. One StringBuilder is threaded through every call and collects
 * diagnostics, and a missing stName only appends a convert error line. Value shapes are not
 * checked, so a wrong shape surfaces as an InvalidCastException thrown out of these methods.
 */
using System.Collections.Generic;
using System.Text;

#region Struct

public partial class ServerResponseParseHelper
{
    /// <summary>
    /// Fills one SSvReinforceCardBaseData from a dictionary with one entry per field. Each key
    /// string must match the server's key exactly. rarity and type are read through ParseByte,
    /// name, img and detail through ParseString, and the rest through ParseInt. No key presence
    /// check happens here, so how an absent key is handled is left entirely to each Parse helper.
    /// </summary>
    static void ParseStruct_SSvReinforceCardBaseData_Core(Dictionary<string, object> dictionary, ref SSvReinforceCardBaseData target, ref StringBuilder stringBuilder)
    {
        // Keys are looked up one after another in this listed order, so anything the helpers
        // append to stringBuilder appears in the same order.
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseByte(dictionary, "rarity", ref target.rarity, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseString(dictionary, "img", ref target.img, ref stringBuilder);
        ParseInt(dictionary, "role", ref target.role, ref stringBuilder);
        ParseInt(dictionary, "exp_u", ref target.exp_u, ref stringBuilder);
        ParseInt(dictionary, "exp_f", ref target.exp_f, ref stringBuilder);
        ParseInt(dictionary, "ring", ref target.ring, ref stringBuilder);
        ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
        ParseString(dictionary, "detail", ref target.detail, ref stringBuilder);
        // Unlike rarity and type, limit_flg goes through ParseInt. A ref argument must match the
        // parameter type exactly, so changing a field's declared type means switching the helper
        // on its line as well.
        ParseInt(dictionary, "limit_flg", ref target.limit_flg, ref stringBuilder);
        ParseByte(dictionary, "type", ref target.type, ref stringBuilder);
    }

    /// <summary>
    /// Parses the single object stored under stName in the parent dictionary. stName names only the
    /// outer key; the inner keys are fixed in _Core. When the key is absent, target is not
    /// reassigned and the only effect is one convert error line.
    /// </summary>
    public static void ParseStruct_SSvReinforceCardBaseData(Dictionary<string, object> dictionary, string stName, ref SSvReinforceCardBaseData target, ref StringBuilder stringBuilder)
    {
        // ContainsKey tests presence only, so a key that is present with a null value still passes
        // and goes on to the cast.
        if (dictionary.ContainsKey(stName))
        {
            // target is replaced before the cast on the next line. If that cast throws, the caller
            // is left holding this fresh, unfilled instance rather than its old value.
            target = new SSvReinforceCardBaseData();
            // This is a direct cast. If the value under stName is a list or a scalar instead of a
            // Dictionary<string, object>, an InvalidCastException escapes to the caller and no
            // convert error line is written.
            Dictionary<string, object> startDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvReinforceCardBaseData_Core(startDictionary, ref target, ref stringBuilder);
        }
        else
        {
            // The line is the fixed prefix plus the key: a missing key "card" appends "convert
            // error card".
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Parses the list under stName into an array whose length equals the list's Count, keeping the
    /// server's order. An empty list yields a zero-length array, not null. On a missing key, target
    /// keeps whatever reference the caller passed, which may be null.
    /// </summary>
    public static void ParseStructArray_SSvReinforceCardBaseData(Dictionary<string, object> dictionary, string stName, ref SSvReinforceCardBaseData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // A new array is assigned instead of refilling the old one. Any other reference to the
            // previous array still sees its old contents.
            target = new SSvReinforceCardBaseData[list.Count];
            // i is advanced by hand alongside foreach so that list element k lands in target[k].
            // With three dictionaries the loop writes target[0], target[1] and target[2], and ends
            // with i equal to 3, which is list.Count.
            int i = 0;
            foreach (object item in list)
            {
                // Each slot starts from its own freshly constructed instance before _Core fills
                // it.
                target[i] = new SSvReinforceCardBaseData();
                // Every list item must itself be a dictionary. A nested list or scalar throws here
                // and stops midway. target is then left pointing at the new array: the earlier
                // slots are filled, the current slot holds a fresh unfilled instance, and the
                // later slots are never assigned.
                Dictionary<string, object> startDictionary = (Dictionary<string, object>)item;
                // ref target[i] hands _Core the array element itself, so the parsed fields are
                // written in place.
                ParseStruct_SSvReinforceCardBaseData_Core(startDictionary, ref target[i], ref stringBuilder);
                ++i;
            }
        }
        else
        {
            // The message text is the same as in the single-object form, so the log does not show
            // which shape was expected.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Parses a list of lists into a jagged array. The outer length is the outer list's Count, and
    /// each row's length is its own inner list's Count, so rows can differ. For example, [[a, b],
    /// [c]] gives target[0].Length 2 and target[1].Length 1, and an empty inner list gives a
    /// zero-length row.
    /// </summary>
    public static void ParseStructArrayArray_SSvReinforceCardBaseData(Dictionary<string, object> dictionary, string stName, ref SSvReinforceCardBaseData[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvReinforceCardBaseData[list.Count][];
            int i = 0;
            // The typed foreach casts every outer element to List<object>. An element that is a
            // dictionary or a scalar throws InvalidCastException here, after target has already
            // been replaced by the new outer array.
            foreach (List<object> item in list)
            {
                // Rows are allocated only when their inner list is reached. If an exception is
                // thrown, rows not yet reached stay null.
                target[i] = new SSvReinforceCardBaseData[item.Count];
                // j restarts at 0 for every row while i counts rows, so target[i][j] mirrors
                // list[i][j] position for position.
                int j = 0;
                foreach (object subItem in item)
                {
                    target[i][j] = new SSvReinforceCardBaseData();
                    Dictionary<string, object> startDictionary = (Dictionary<string, object>)subItem;
                    // _Core writes into the jagged element in place through ref target[i][j].
                    ParseStruct_SSvReinforceCardBaseData_Core(startDictionary, ref target[i][j], ref stringBuilder);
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

    /// <summary>
    /// Fills one SSvSkillUnitBaseData with id and name, one cond1 pair, ten prm pairs and three
    /// strings. Each pair is an int *_type key read with ParseInt followed by a float *_val key
    /// read with ParseFloat. The key prefix here is prm, while SSvSkillLeaderBaseData uses param
    /// with only five pairs, so key strings cannot be copied between the two _Core methods.
    /// </summary>
    static void ParseStruct_SSvSkillUnitBaseData_Core(Dictionary<string, object> dictionary, ref SSvSkillUnitBaseData target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "cond1_type", ref target.cond1_type, ref stringBuilder);
        ParseFloat(dictionary, "cond1_val", ref target.cond1_val, ref stringBuilder);
        // All ten prm pairs are read unconditionally. No pair is skipped because of an earlier
        // _type value, so the helpers see every key whether or not the server filled it.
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
        ParseInt(dictionary, "prm6_type", ref target.prm6_type, ref stringBuilder);
        ParseFloat(dictionary, "prm6_val", ref target.prm6_val, ref stringBuilder);
        ParseInt(dictionary, "prm7_type", ref target.prm7_type, ref stringBuilder);
        ParseFloat(dictionary, "prm7_val", ref target.prm7_val, ref stringBuilder);
        ParseInt(dictionary, "prm8_type", ref target.prm8_type, ref stringBuilder);
        ParseFloat(dictionary, "prm8_val", ref target.prm8_val, ref stringBuilder);
        ParseInt(dictionary, "prm9_type", ref target.prm9_type, ref stringBuilder);
        ParseFloat(dictionary, "prm9_val", ref target.prm9_val, ref stringBuilder);
        ParseInt(dictionary, "prm10_type", ref target.prm10_type, ref stringBuilder);
        ParseFloat(dictionary, "prm10_val", ref target.prm10_val, ref stringBuilder);
        // image, icon and detail are each looked up independently, so their position after the
        // numeric keys does not change the result.
        ParseString(dictionary, "image", ref target.image, ref stringBuilder);
        ParseString(dictionary, "icon", ref target.icon, ref stringBuilder);
        ParseString(dictionary, "detail", ref target.detail, ref stringBuilder);
    }

    /// <summary>
    /// Single-object entry point for SSvSkillUnitBaseData. It follows the same order as the card
    /// version: key check, new instance, cast, then _Core. A non-dictionary value therefore leaves
    /// target as an unfilled new instance.
    /// </summary>
    public static void ParseStruct_SSvSkillUnitBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSkillUnitBaseData target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvSkillUnitBaseData();
            Dictionary<string, object> startDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvSkillUnitBaseData_Core(startDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Array form for SSvSkillUnitBaseData. The result length equals the list's Count, and element
    /// k of the list becomes target[k].
    /// </summary>
    public static void ParseStructArray_SSvSkillUnitBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSkillUnitBaseData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvSkillUnitBaseData[list.Count];
            int i = 0;
            foreach (object item in list)
            {
                target[i] = new SSvSkillUnitBaseData();
                // A list item that is not a dictionary throws InvalidCastException and leaves a
                // partly filled array in target.
                Dictionary<string, object> startDictionary = (Dictionary<string, object>)item;
                ParseStruct_SSvSkillUnitBaseData_Core(startDictionary, ref target[i], ref stringBuilder);
                ++i;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged form for SSvSkillUnitBaseData. Row i is sized from inner list i, so an input of [[],
    /// [x, y, z]] yields rows of length 0 and 3.
    /// </summary>
    public static void ParseStructArrayArray_SSvSkillUnitBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSkillUnitBaseData[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvSkillUnitBaseData[list.Count][];
            int i = 0;
            // Each outer element is cast to List<object> by the typed foreach, so a flat list of
            // dictionaries throws here.
            foreach (List<object> item in list)
            {
                target[i] = new SSvSkillUnitBaseData[item.Count];
                int j = 0;
                foreach (object subItem in item)
                {
                    target[i][j] = new SSvSkillUnitBaseData();
                    Dictionary<string, object> startDictionary = (Dictionary<string, object>)subItem;
                    ParseStruct_SSvSkillUnitBaseData_Core(startDictionary, ref target[i][j], ref stringBuilder);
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

    /// <summary>
    /// Fills one SSvSkillMindBaseData from id, name, type, range, color, exp_type and trg_type,
    /// five p*t/p*v pairs read as int then float, and finally image, data and detail as strings.
    /// </summary>
    static void ParseStruct_SSvSkillMindBaseData_Core(Dictionary<string, object> dictionary, ref SSvSkillMindBaseData target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        // range goes through ParseString, so the field keeps the raw text. Nothing in this method
        // splits or interprets it.
        ParseString(dictionary, "range", ref target.range, ref stringBuilder);
        ParseInt(dictionary, "color", ref target.color, ref stringBuilder);
        ParseInt(dictionary, "exp_type", ref target.exp_type, ref stringBuilder);
        ParseInt(dictionary, "trg_type", ref target.trg_type, ref stringBuilder);
        // The short keys p1t through p5v are matched literally. The finisher type reuses these
        // names and adds p*u, so each _Core must be edited on its own.
        ParseInt(dictionary, "p1t", ref target.p1t, ref stringBuilder);
        ParseFloat(dictionary, "p1v", ref target.p1v, ref stringBuilder);
        ParseInt(dictionary, "p2t", ref target.p2t, ref stringBuilder);
        ParseFloat(dictionary, "p2v", ref target.p2v, ref stringBuilder);
        ParseInt(dictionary, "p3t", ref target.p3t, ref stringBuilder);
        ParseFloat(dictionary, "p3v", ref target.p3v, ref stringBuilder);
        ParseInt(dictionary, "p4t", ref target.p4t, ref stringBuilder);
        ParseFloat(dictionary, "p4v", ref target.p4v, ref stringBuilder);
        ParseInt(dictionary, "p5t", ref target.p5t, ref stringBuilder);
        ParseFloat(dictionary, "p5v", ref target.p5v, ref stringBuilder);
        ParseString(dictionary, "image", ref target.image, ref stringBuilder);
        ParseString(dictionary, "data", ref target.data, ref stringBuilder);
        ParseString(dictionary, "detail", ref target.detail, ref stringBuilder);
    }

    /// <summary>
    /// Single-object entry point for SSvSkillMindBaseData. The key check, the early replacement of
    /// target and the cast behave exactly as in the other single-object methods.
    /// </summary>
    public static void ParseStruct_SSvSkillMindBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSkillMindBaseData target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvSkillMindBaseData();
            Dictionary<string, object> startDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvSkillMindBaseData_Core(startDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Array form for SSvSkillMindBaseData. A present but empty list gives a zero-length array, and
    /// a missing key leaves target unchanged.
    /// </summary>
    public static void ParseStructArray_SSvSkillMindBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSkillMindBaseData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvSkillMindBaseData[list.Count];
            int i = 0;
            foreach (object item in list)
            {
                target[i] = new SSvSkillMindBaseData();
                Dictionary<string, object> startDictionary = (Dictionary<string, object>)item;
                // Each element is filled in place through ref target[i], after its slot was given
                // a new instance on the line above.
                ParseStruct_SSvSkillMindBaseData_Core(startDictionary, ref target[i], ref stringBuilder);
                ++i;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged form for SSvSkillMindBaseData. The outer and inner lengths come from the outer and
    /// inner list counts, and a failure midway leaves later rows null.
    /// </summary>
    public static void ParseStructArrayArray_SSvSkillMindBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSkillMindBaseData[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvSkillMindBaseData[list.Count][];
            int i = 0;
            foreach (List<object> item in list)
            {
                target[i] = new SSvSkillMindBaseData[item.Count];
                int j = 0;
                foreach (object subItem in item)
                {
                    target[i][j] = new SSvSkillMindBaseData();
                    Dictionary<string, object> startDictionary = (Dictionary<string, object>)subItem;
                    ParseStruct_SSvSkillMindBaseData_Core(startDictionary, ref target[i][j], ref stringBuilder);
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

    /// <summary>
    /// Reads the same keys as SSvSkillMindBaseData_Core in the same order, plus two extra ints, ip
    /// and ct, between exp_type and trg_type. Adding a key to one of these two methods does not add
    /// it to the other.
    /// </summary>
    static void ParseStruct_SSvSkillMindArenaBaseData_Core(Dictionary<string, object> dictionary, ref SSvSkillMindArenaBaseData target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseString(dictionary, "range", ref target.range, ref stringBuilder);
        ParseInt(dictionary, "color", ref target.color, ref stringBuilder);
        ParseInt(dictionary, "exp_type", ref target.exp_type, ref stringBuilder);
        // ip and ct are read with ParseInt, so their fields must be int for the ref arguments to
        // compile.
        ParseInt(dictionary, "ip", ref target.ip, ref stringBuilder);
        ParseInt(dictionary, "ct", ref target.ct, ref stringBuilder);
        ParseInt(dictionary, "trg_type", ref target.trg_type, ref stringBuilder);
        ParseInt(dictionary, "p1t", ref target.p1t, ref stringBuilder);
        ParseFloat(dictionary, "p1v", ref target.p1v, ref stringBuilder);
        ParseInt(dictionary, "p2t", ref target.p2t, ref stringBuilder);
        ParseFloat(dictionary, "p2v", ref target.p2v, ref stringBuilder);
        ParseInt(dictionary, "p3t", ref target.p3t, ref stringBuilder);
        ParseFloat(dictionary, "p3v", ref target.p3v, ref stringBuilder);
        ParseInt(dictionary, "p4t", ref target.p4t, ref stringBuilder);
        ParseFloat(dictionary, "p4v", ref target.p4v, ref stringBuilder);
        ParseInt(dictionary, "p5t", ref target.p5t, ref stringBuilder);
        ParseFloat(dictionary, "p5v", ref target.p5v, ref stringBuilder);
        ParseString(dictionary, "image", ref target.image, ref stringBuilder);
        ParseString(dictionary, "data", ref target.data, ref stringBuilder);
        ParseString(dictionary, "detail", ref target.detail, ref stringBuilder);
    }

    /// <summary>
    /// Single-object entry point for SSvSkillMindArenaBaseData. If the key is missing, target keeps
    /// the caller's value and one convert error line is appended.
    /// </summary>
    public static void ParseStruct_SSvSkillMindArenaBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSkillMindArenaBaseData target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvSkillMindArenaBaseData();
            Dictionary<string, object> startDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvSkillMindArenaBaseData_Core(startDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Array form for SSvSkillMindArenaBaseData. Server order is kept index for index through the
    /// manually advanced i.
    /// </summary>
    public static void ParseStructArray_SSvSkillMindArenaBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSkillMindArenaBaseData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvSkillMindArenaBaseData[list.Count];
            int i = 0;
            foreach (object item in list)
            {
                target[i] = new SSvSkillMindArenaBaseData();
                Dictionary<string, object> startDictionary = (Dictionary<string, object>)item;
                ParseStruct_SSvSkillMindArenaBaseData_Core(startDictionary, ref target[i], ref stringBuilder);
                ++i;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged form for SSvSkillMindArenaBaseData. Inner lists may have different lengths, and each
    /// becomes a row of exactly that length.
    /// </summary>
    public static void ParseStructArrayArray_SSvSkillMindArenaBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSkillMindArenaBaseData[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvSkillMindArenaBaseData[list.Count][];
            int i = 0;
            foreach (List<object> item in list)
            {
                target[i] = new SSvSkillMindArenaBaseData[item.Count];
                int j = 0;
                foreach (object subItem in item)
                {
                    target[i][j] = new SSvSkillMindArenaBaseData();
                    Dictionary<string, object> startDictionary = (Dictionary<string, object>)subItem;
                    ParseStruct_SSvSkillMindArenaBaseData_Core(startDictionary, ref target[i][j], ref stringBuilder);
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

    /// <summary>
    /// Fills one SSvSkillLeaderBaseData with one cond1 pair and five param pairs, each an int type
    /// key and a float value key. Unlike the other five types, the identifier and name come from
    /// leader_skill_id and leader_skill_name, not from id and name.
    /// </summary>
    static void ParseStruct_SSvSkillLeaderBaseData_Core(Dictionary<string, object> dictionary, ref SSvSkillLeaderBaseData target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "leader_skill_id", ref target.leader_skill_id, ref stringBuilder);
        ParseString(dictionary, "leader_skill_name", ref target.leader_skill_name, ref stringBuilder);
        ParseInt(dictionary, "cond1_type", ref target.cond1_type, ref stringBuilder);
        ParseFloat(dictionary, "cond1_val", ref target.cond1_val, ref stringBuilder);
        ParseInt(dictionary, "param1_type", ref target.param1_type, ref stringBuilder);
        ParseFloat(dictionary, "param1_val", ref target.param1_val, ref stringBuilder);
        ParseInt(dictionary, "param2_type", ref target.param2_type, ref stringBuilder);
        ParseFloat(dictionary, "param2_val", ref target.param2_val, ref stringBuilder);
        ParseInt(dictionary, "param3_type", ref target.param3_type, ref stringBuilder);
        ParseFloat(dictionary, "param3_val", ref target.param3_val, ref stringBuilder);
        ParseInt(dictionary, "param4_type", ref target.param4_type, ref stringBuilder);
        ParseFloat(dictionary, "param4_val", ref target.param4_val, ref stringBuilder);
        ParseInt(dictionary, "param5_type", ref target.param5_type, ref stringBuilder);
        ParseFloat(dictionary, "param5_val", ref target.param5_val, ref stringBuilder);
        // The image keys here are sprite_image and icon_image, not the image and icon used by
        // SSvSkillUnitBaseData.
        ParseString(dictionary, "sprite_image", ref target.sprite_image, ref stringBuilder);
        ParseString(dictionary, "icon_image", ref target.icon_image, ref stringBuilder);
        ParseString(dictionary, "detail", ref target.detail, ref stringBuilder);
    }

    /// <summary>
    /// Single-object entry point for SSvSkillLeaderBaseData. The caller's stName is the outer key,
    /// while leader_skill_id and the other inner keys are fixed in _Core.
    /// </summary>
    public static void ParseStruct_SSvSkillLeaderBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSkillLeaderBaseData target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvSkillLeaderBaseData();
            Dictionary<string, object> startDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvSkillLeaderBaseData_Core(startDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Array form for SSvSkillLeaderBaseData. list.Count fixes the array size before any element is
    /// parsed.
    /// </summary>
    public static void ParseStructArray_SSvSkillLeaderBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSkillLeaderBaseData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvSkillLeaderBaseData[list.Count];
            int i = 0;
            foreach (object item in list)
            {
                target[i] = new SSvSkillLeaderBaseData();
                Dictionary<string, object> startDictionary = (Dictionary<string, object>)item;
                ParseStruct_SSvSkillLeaderBaseData_Core(startDictionary, ref target[i], ref stringBuilder);
                ++i;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged form for SSvSkillLeaderBaseData. Each inner list must be a List&lt;object&gt; whose
    /// items are dictionaries.
    /// </summary>
    public static void ParseStructArrayArray_SSvSkillLeaderBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSkillLeaderBaseData[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvSkillLeaderBaseData[list.Count][];
            int i = 0;
            foreach (List<object> item in list)
            {
                target[i] = new SSvSkillLeaderBaseData[item.Count];
                int j = 0;
                foreach (object subItem in item)
                {
                    target[i][j] = new SSvSkillLeaderBaseData();
                    Dictionary<string, object> startDictionary = (Dictionary<string, object>)subItem;
                    ParseStruct_SSvSkillLeaderBaseData_Core(startDictionary, ref target[i][j], ref stringBuilder);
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

    /// <summary>
    /// Fills one SSvSkillFinisherBaseData through 44 helper calls, the most of any type here. It
    /// reads scalar ints, range as a string, and four floats: ba_d, ba_a, bl_d and bl_a. Then come
    /// nine triples, each a p*t int followed by p*v and p*u floats. Last are image, effect as a
    /// byte, and detail, omega_movie and arr_m_no as strings.
    /// </summary>
    static void ParseStruct_SSvSkillFinisherBaseData_Core(Dictionary<string, object> dictionary, ref SSvSkillFinisherBaseData target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "cost", ref target.cost, ref stringBuilder);
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseInt(dictionary, "skill_auto_type", ref target.skill_auto_type, ref stringBuilder);
        ParseString(dictionary, "range", ref target.range, ref stringBuilder);
        ParseInt(dictionary, "color", ref target.color, ref stringBuilder);
        ParseInt(dictionary, "attr", ref target.attr, ref stringBuilder);
        ParseFloat(dictionary, "ba_d", ref target.ba_d, ref stringBuilder);
        ParseFloat(dictionary, "ba_a", ref target.ba_a, ref stringBuilder);
        ParseFloat(dictionary, "bl_d", ref target.bl_d, ref stringBuilder);
        ParseFloat(dictionary, "bl_a", ref target.bl_a, ref stringBuilder);
        // Every triple is read in t, v, u order for p1 through p9, and none is skipped based on
        // its type value.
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
        ParseString(dictionary, "image", ref target.image, ref stringBuilder);
        // effect is the only byte in this type, and ParseByte keeps the ref argument's type
        // identical to the field's.
        ParseByte(dictionary, "effect", ref target.effect, ref stringBuilder);
        ParseString(dictionary, "detail", ref target.detail, ref stringBuilder);
        ParseString(dictionary, "omega_movie", ref target.omega_movie, ref stringBuilder);
        // arr_m_no is read as a plain string, and this method does not split it into items.
        ParseString(dictionary, "arr_m_no", ref target.arr_m_no, ref stringBuilder);
    }

    /// <summary>
    /// Single-object entry point for SSvSkillFinisherBaseData. target is replaced before the cast,
    /// so a non-dictionary value leaves it as an unfilled new instance.
    /// </summary>
    public static void ParseStruct_SSvSkillFinisherBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSkillFinisherBaseData target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvSkillFinisherBaseData();
            Dictionary<string, object> startDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvSkillFinisherBaseData_Core(startDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Array form for SSvSkillFinisherBaseData. Each list item becomes one fully parsed element at
    /// the same index.
    /// </summary>
    public static void ParseStructArray_SSvSkillFinisherBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSkillFinisherBaseData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvSkillFinisherBaseData[list.Count];
            int i = 0;
            foreach (object item in list)
            {
                target[i] = new SSvSkillFinisherBaseData();
                Dictionary<string, object> startDictionary = (Dictionary<string, object>)item;
                ParseStruct_SSvSkillFinisherBaseData_Core(startDictionary, ref target[i], ref stringBuilder);
                ++i;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged form for SSvSkillFinisherBaseData. For example, [[a], [b, c]] yields target[0] with
    /// one element and target[1] with two.
    /// </summary>
    public static void ParseStructArrayArray_SSvSkillFinisherBaseData(Dictionary<string, object> dictionary, string stName, ref SSvSkillFinisherBaseData[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvSkillFinisherBaseData[list.Count][];
            int i = 0;
            foreach (List<object> item in list)
            {
                target[i] = new SSvSkillFinisherBaseData[item.Count];
                int j = 0;
                foreach (object subItem in item)
                {
                    target[i][j] = new SSvSkillFinisherBaseData();
                    Dictionary<string, object> startDictionary = (Dictionary<string, object>)subItem;
                    ParseStruct_SSvSkillFinisherBaseData_Core(startDictionary, ref target[i][j], ref stringBuilder);
                    ++j;
                }
                ++i;
            }
        }
        else
        {
            // A missing outer key is the only case that writes this line. Cast failures inside the
            // loops throw instead.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
}

#endregion
