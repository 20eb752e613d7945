public partial class ServerResponseParseHelper {
    /// <summary>
    /// Turns a list of lists stored under stName into a jagged array of SSvMultiBattleEnemyTeam,
    /// one row per inner list, with rows kept in source order. Each element is handed to
    /// ParseStruct_SSvMultiBattleEnemyTeam_Core. If the key is missing, target is left exactly as
    /// the caller passed it, and one "convert error" line naming the key is appended to
    /// stringBuilder. The builder is only appended to here, never reassigned, even though it is
    /// passed by ref.
    /// </summary>
    public static void ParseStructArrayArray_SSvMultiBattleEnemyTeam(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiBattleEnemyTeam[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        // ContainsKey is checked first, so the indexer below cannot throw KeyNotFoundException. A
        // key that is present with a null value still passes this check.
        if (dictionary.ContainsKey(stName)) {
            // The direct cast throws InvalidCastException if the value is anything other than a
            // List<object>, for example a single object dictionary. A null value casts to null,
            // and list.Count on the next line then throws NullReferenceException.
            System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary [stName];
            // The outer array is sized from the list before any row is parsed. An empty list gives
            // a zero-length array, not null. For example, [[a,b,c],[]] gives an outer length of 2.
            target = new SSvMultiBattleEnemyTeam[list.Count][];
            // t0 moves forward once per outer element, so row t0 always matches the t0-th inner
            // list. It cannot pass list.Count, because foreach throws if the list is changed
            // during the loop.
            int t0 = 0;
            // The typed loop variable makes foreach cast every outer element to List<object>. A
            // row that is a bare object fails with InvalidCastException, and a null row fails at
            // innerList.Count.
            foreach (System.Collections.Generic.List<object> innerList in list) {
                // Each row gets its own length. In the [[a,b,c],[]] example, target[0] has 3 slots
                // and target[1] is an empty array rather than null.
                target[t0] = new SSvMultiBattleEnemyTeam[innerList.Count];
                int t1 = 0;
                foreach (object item in innerList) {
                    // Core writes fields through ref target[t0][t1], so the slot needs an instance
                    // first. For a reference type, a fresh array slot is null, and the field
                    // writes would fail without this line.
                    target[t0][t1] = new SSvMultiBattleEnemyTeam();
                    // Every element inside a row must be a Dictionary<string, object>. Anything
                    // else throws InvalidCastException here, and the rows already parsed stay in
                    // target.
                    System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)item;
                    // The array element is passed by ref, so Core fills the stored slot in place
                    // instead of a copy. All elements share the same stringBuilder.
                    ParseStruct_SSvMultiBattleEnemyTeam_Core(dict, ref target[t0][t1], ref stringBuilder);
                    t1++; 
                }
                t0++;
            }
        }
        else {
            // This line is reached only when the key is absent. Nothing is allocated, so a caller
            // that set target beforehand keeps that value.
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    
    /// <summary>
    /// Fills an SSvMultiBattleSituation from an already extracted dictionary by calling one typed
    /// helper per key. It does no key check of its own, so the public wrappers below decide whether
    /// the record exists. Each call names its own key and field, so the lines do not depend on each
    /// other.
    /// </summary>
    private static void ParseStruct_SSvMultiBattleSituation_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvMultiBattleSituation target, ref System.Text.StringBuilder stringBuilder)
    {
        // The helper's type sets the width of the stored field. Here enemy_type goes through
        // ParseInt, and other fields below use ParseShort, ParseByte, ParseLong or ParseFloat to
        // match their targets.
        ParseInt(dictionary, "enemy_type", ref target.enemy_type, ref stringBuilder);
        ParseInt(dictionary, "situation_id", ref target.situation_id, ref stringBuilder);
        ParseInt(dictionary, "story_id", ref target.story_id, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "red_core", ref target.red_core, ref stringBuilder);
        ParseInt(dictionary, "blue_core", ref target.blue_core, ref stringBuilder);
        ParseInt(dictionary, "yellow_core", ref target.yellow_core, ref stringBuilder);
        ParseInt(dictionary, "rainbow_core", ref target.rainbow_core, ref stringBuilder);
        ParseInt(dictionary, "core_drop_atk", ref target.core_drop_atk, ref stringBuilder);
        ParseInt(dictionary, "core_drop_death", ref target.core_drop_death, ref stringBuilder);
        ParseInt(dictionary, "square", ref target.square, ref stringBuilder);
        ParseInt(dictionary, "minimap_type", ref target.minimap_type, ref stringBuilder);
        ParseInt(dictionary, "map", ref target.map, ref stringBuilder);
        // stamina is read with ParseShort, unlike the int fields around it. Changing the field's
        // type means changing the helper called here as well.
        ParseShort(dictionary, "stamina", ref target.stamina, ref stringBuilder);
        ParseInt(dictionary, "btl_cnt", ref target.btl_cnt, ref stringBuilder);
        ParseShort(dictionary, "lv", ref target.lv, ref stringBuilder);
        ParseInt(dictionary, "enemy_id", ref target.enemy_id, ref stringBuilder);
        ParseInt(dictionary, "wave_max", ref target.wave_max, ref stringBuilder);
        ParseString(dictionary, "leader_name", ref target.leader_name, ref stringBuilder);
        ParseInt(dictionary, "leader_icon_id", ref target.leader_icon_id, ref stringBuilder);
        // leader_limit is read with ParseByte, so it is the narrowest field in this record.
        ParseByte(dictionary, "leader_limit", ref target.leader_limit, ref stringBuilder);
        ParseInt(dictionary, "stage_id", ref target.stage_id, ref stringBuilder);
        ParseInt(dictionary, "battle_rule", ref target.battle_rule, ref stringBuilder);
        ParseInt(dictionary, "rule_param", ref target.rule_param, ref stringBuilder);
        ParseInt(dictionary, "grid", ref target.grid, ref stringBuilder);
        ParseInt(dictionary, "con", ref target.con, ref stringBuilder);
        ParseInt(dictionary, "box_type", ref target.box_type, ref stringBuilder);
        ParseInt(dictionary, "box_num", ref target.box_num, ref stringBuilder);
        ParseInt(dictionary, "boss_lv", ref target.boss_lv, ref stringBuilder);
        // boss_hp and boss_hp_max go through ParseLong, while boss_lv just above uses ParseInt.
        ParseLong(dictionary, "boss_hp", ref target.boss_hp, ref stringBuilder);
        ParseLong(dictionary, "boss_hp_max", ref target.boss_hp_max, ref stringBuilder);
        ParseInt(dictionary, "combo_cnt", ref target.combo_cnt, ref stringBuilder);
        // damage_bns is the only floating-point field in this record.
        ParseFloat(dictionary, "damage_bns", ref target.damage_bns, ref stringBuilder);
        // combo_end_tm is read as a long, alongside the other long fields boss_hp and boss_hp_max.
        ParseLong(dictionary, "combo_end_tm", ref target.combo_end_tm, ref stringBuilder);
        ParseInt(dictionary, "time_limit_base", ref target.time_limit_base, ref stringBuilder);
        ParseInt(dictionary, "time_limit_param", ref target.time_limit_param, ref stringBuilder);
        
    }
    
    /// <summary>
    /// Reads one SSvMultiBattleSituation from the object stored under stName in the outer
    /// dictionary. If the key is missing, the error line is appended and target is left as it was.
    /// </summary>
    public static void ParseStruct_SSvMultiBattleSituation (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiBattleSituation target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            // target is replaced with a new instance before parsing. Fields from the caller's
            // earlier value therefore never mix with the newly parsed ones.
            target = new SSvMultiBattleSituation();
            // The value under stName must be a Dictionary<string, object>. A list or a scalar here
            // throws InvalidCastException.
            System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            // Core works on the nested dictionary, not the outer one. Field keys such as "map" are
            // looked up only inside this record.
            ParseStruct_SSvMultiBattleSituation_Core(dict, ref target, ref stringBuilder);
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    /// <summary>
    /// Reads a flat list of SSvMultiBattleSituation records under stName into a new array with the
    /// same length and order. When the key is present, the caller's previous array is always
    /// replaced, even if the list is empty.
    /// </summary>
    public static void ParseStructArray_SSvMultiBattleSituation (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiBattleSituation[] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            // The value must be a List<object>. A null value gets through the cast and then fails
            // on list.Count.
            System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary [stName];
            // Allocating from list.Count means an input of 3 records gives indices 0..2, and t0
            // ends at 3.
            target = new SSvMultiBattleSituation[list.Count];
            int t0 = 0;
            // The elements are typed as object and cast one by one below, so one bad element stops
            // parsing partway through. At that point target already points at the new, partly
            // filled array.
            foreach (object item in list) {
                // A fresh instance is created for each slot, so no two elements share state and
                // Core has a non-null target to write into.
                target[t0] = new SSvMultiBattleSituation();
                System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)item;
                // The ref to target[t0] makes Core write straight into the array slot.
                ParseStruct_SSvMultiBattleSituation_Core(dict, ref target[t0], ref stringBuilder);
                t0++; 
            }
        }
        else {
            // The missing-key case leaves target untouched, so it can still be null if the caller
            // never set it.
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    /// <summary>
    /// Same row-by-row layout as the enemy-team jagged reader above, but for
    /// SSvMultiBattleSituation. Each row's length follows its own inner list.
    /// </summary>
    public static void ParseStructArrayArray_SSvMultiBattleSituation(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiBattleSituation[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary [stName];
            target = new SSvMultiBattleSituation[list.Count][];
            int t0 = 0;
            // Each outer element must itself be a List<object>. A flat list of dictionaries under
            // this key throws InvalidCastException at the first element.
            foreach (System.Collections.Generic.List<object> innerList in list) {
                // A row's length comes only from its inner list, so rows can differ in length. For
                // example, [[x],[y,z]] gives row lengths 1 and 2.
                target[t0] = new SSvMultiBattleSituation[innerList.Count];
                int t1 = 0;
                // t1 restarts at 0 for each row, so column indices are local to that row.
                foreach (object item in innerList) {
                    target[t0][t1] = new SSvMultiBattleSituation();
                    System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)item;
                    ParseStruct_SSvMultiBattleSituation_Core(dict, ref target[t0][t1], ref stringBuilder);
                    t1++; 
                }
                t0++;
            }
        }
        else {
            // This is the only outcome when stName is missing. No partial array is built.
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    
    /// <summary>
    /// Builds an SSvMultiBattleAssist from three keys. Two of them hold nested records that are
    /// parsed by other struct helpers, and one holds a float.
    /// </summary>
    private static void ParseStruct_SSvMultiBattleAssist_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvMultiBattleAssist target, ref System.Text.StringBuilder stringBuilder)
    {
        // assist_user is handed to ParseStruct_SSvFriendList together with this record's
        // dictionary. The nested user object is therefore expected as the value under
        // "assist_user" inside this record.
        ParseStruct_SSvFriendList(dictionary, "assist_user", ref target.assist_user, ref stringBuilder);
        // assist_unit is resolved the same way as a nested object inside this record, but through
        // the SSvUnit reader.
        ParseStruct_SSvUnit(dictionary, "assist_unit", ref target.assist_unit, ref stringBuilder);
        // assist_rate is the only scalar field here and is read as a float.
        ParseFloat(dictionary, "assist_rate", ref target.assist_rate, ref stringBuilder);
        
    }
    
    /// <summary>
    /// Reads one SSvMultiBattleAssist from under stName. Nested readers run only after this key is
    /// found and cast to a dictionary.
    /// </summary>
    public static void ParseStruct_SSvMultiBattleAssist (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiBattleAssist target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            // A fresh instance is created, so the nested assist_user and assist_unit values start
            // from scratch instead of keeping the caller's old ones.
            target = new SSvMultiBattleAssist();
            System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvMultiBattleAssist_Core(dict, ref target, ref stringBuilder);
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    /// <summary>
    /// Reads an array of assist records. Every element goes through the same nested user and unit
    /// parsing, so one list can fan out into many nested reads.
    /// </summary>
    public static void ParseStructArray_SSvMultiBattleAssist (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiBattleAssist[] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary [stName];
            // The array length equals the number of assist entries in the input. For example, 2
            // entries give target.Length == 2.
            target = new SSvMultiBattleAssist[list.Count];
            int t0 = 0;
            foreach (object item in list) {
                target[t0] = new SSvMultiBattleAssist();
                System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)item;
                // The nested readers write into fields of target[t0] through this ref, so those
                // results end up in the array slot.
                ParseStruct_SSvMultiBattleAssist_Core(dict, ref target[t0], ref stringBuilder);
                t0++; 
            }
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    /// <summary>
    /// Jagged version for assist records. Each inner list becomes one row, and every element in a
    /// row goes through the nested-object parsing in the Core method.
    /// </summary>
    public static void ParseStructArrayArray_SSvMultiBattleAssist(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvMultiBattleAssist[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary [stName];
            target = new SSvMultiBattleAssist[list.Count][];
            int t0 = 0;
            foreach (System.Collections.Generic.List<object> innerList in list) {
                // Empty inner lists give zero-length rows, so callers can iterate every row
                // without null checks.
                target[t0] = new SSvMultiBattleAssist[innerList.Count];
                int t1 = 0;
                foreach (object item in innerList) {
                    target[t0][t1] = new SSvMultiBattleAssist();
                    System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)item;
                    ParseStruct_SSvMultiBattleAssist_Core(dict, ref target[t0][t1], ref stringBuilder);
                    t1++; 
                }
                t0++;
            }
        }
        else {
            // The missing-key message goes into the shared builder that the nested readers also
            // receive.
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    
    /// <summary>
    /// A simple key/value record: a string read from "key" and an int read from "val". The field
    /// named key has no link to the dictionary key stName used by the wrappers.
    /// </summary>
    private static void ParseStruct_SSvOptionList_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvOptionList target, ref System.Text.StringBuilder stringBuilder)
    {
        ParseString(dictionary, "key", ref target.key, ref stringBuilder);
        ParseInt(dictionary, "val", ref target.val, ref stringBuilder);
        
    }
    
    /// <summary>
    /// Single-record reader for SSvOptionList. The value under stName must be a dictionary with
    /// "key" and "val" entries.
    /// </summary>
    public static void ParseStruct_SSvOptionList (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvOptionList target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            target = new SSvOptionList();
            System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvOptionList_Core(dict, ref target, ref stringBuilder);
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    /// <summary>
    /// Reads a list of option records in input order. Duplicate "key" strings across elements are
    /// all kept, because nothing here checks for uniqueness.
    /// </summary>
    public static void ParseStructArray_SSvOptionList (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvOptionList[] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary [stName];
            target = new SSvOptionList[list.Count];
            int t0 = 0;
            foreach (object item in list) {
                target[t0] = new SSvOptionList();
                System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)item;
                // Each element's "key" and "val" are looked up inside that element's own
                // dictionary.
                ParseStruct_SSvOptionList_Core(dict, ref target[t0], ref stringBuilder);
                t0++; 
            }
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    /// <summary>
    /// Jagged option reader. An input of [[{key,val}],[]] gives one row of length 1 followed by an
    /// empty row.
    /// </summary>
    public static void ParseStructArrayArray_SSvOptionList(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvOptionList[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary [stName];
            target = new SSvOptionList[list.Count][];
            int t0 = 0;
            foreach (System.Collections.Generic.List<object> innerList in list) {
                target[t0] = new SSvOptionList[innerList.Count];
                int t1 = 0;
                foreach (object item in innerList) {
                    target[t0][t1] = new SSvOptionList();
                    System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)item;
                    ParseStruct_SSvOptionList_Core(dict, ref target[t0][t1], ref stringBuilder);
                    t1++; 
                }
                t0++;
            }
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    
    /// <summary>
    /// Fills an SSvUserPilotChipSkill with an int id and two byte fields, rank and release_flg.
    /// </summary>
    private static void ParseStruct_SSvUserPilotChipSkill_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvUserPilotChipSkill target, ref System.Text.StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        // rank is read with ParseByte, which matches the field's byte width.
        ParseByte(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseByte(dictionary, "release_flg", ref target.release_flg, ref stringBuilder);
        
    }
    
    /// <summary>
    /// Single-record reader for SSvUserPilotChipSkill. On a missing key it only appends the error
    /// line.
    /// </summary>
    public static void ParseStruct_SSvUserPilotChipSkill (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvUserPilotChipSkill target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            target = new SSvUserPilotChipSkill();
            System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvUserPilotChipSkill_Core(dict, ref target, ref stringBuilder);
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    /// <summary>
    /// Reads a list of chip-skill records, one new instance per element, in input order.
    /// </summary>
    public static void ParseStructArray_SSvUserPilotChipSkill (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvUserPilotChipSkill[] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary [stName];
            // Sized from list.Count, so an empty skill list gives a zero-length array rather than
            // leaving the earlier value in place.
            target = new SSvUserPilotChipSkill[list.Count];
            int t0 = 0;
            foreach (object item in list) {
                target[t0] = new SSvUserPilotChipSkill();
                System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)item;
                ParseStruct_SSvUserPilotChipSkill_Core(dict, ref target[t0], ref stringBuilder);
                t0++; 
            }
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    /// <summary>
    /// Jagged chip-skill reader. Rows follow the inner lists, and element order inside each row is
    /// kept.
    /// </summary>
    public static void ParseStructArrayArray_SSvUserPilotChipSkill(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvUserPilotChipSkill[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary [stName];
            target = new SSvUserPilotChipSkill[list.Count][];
            int t0 = 0;
            foreach (System.Collections.Generic.List<object> innerList in list) {
                target[t0] = new SSvUserPilotChipSkill[innerList.Count];
                int t1 = 0;
                foreach (object item in innerList) {
                    target[t0][t1] = new SSvUserPilotChipSkill();
                    System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)item;
                    ParseStruct_SSvUserPilotChipSkill_Core(dict, ref target[t0][t1], ref stringBuilder);
                    t1++; 
                }
                t0++;
            }
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    
    /// <summary>
    /// Fills an SSvPilotChipDisp with display fields. image_id, open_type and param are ints,
    /// disp_type, is_set and is_open are bytes, and image is a string.
    /// </summary>
    private static void ParseStruct_SSvPilotChipDisp_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvPilotChipDisp target, ref System.Text.StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "image_id", ref target.image_id, ref stringBuilder);
        ParseByte(dictionary, "disp_type", ref target.disp_type, ref stringBuilder);
        ParseString(dictionary, "image", ref target.image, ref stringBuilder);
        // is_set and is_open are stored as bytes, not bools, so callers compare against numeric
        // values.
        ParseByte(dictionary, "is_set", ref target.is_set, ref stringBuilder);
        ParseByte(dictionary, "is_open", ref target.is_open, ref stringBuilder);
        ParseInt(dictionary, "open_type", ref target.open_type, ref stringBuilder);
        ParseInt(dictionary, "param", ref target.param, ref stringBuilder);
        
    }
    
    /// <summary>
    /// Single-record reader for SSvPilotChipDisp. The caller's target is replaced only when stName
    /// exists.
    /// </summary>
    public static void ParseStruct_SSvPilotChipDisp (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvPilotChipDisp target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            target = new SSvPilotChipDisp();
            System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvPilotChipDisp_Core(dict, ref target, ref stringBuilder);
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    /// <summary>
    /// Reads a list of SSvPilotChipDisp records, casting each element to a dictionary before
    /// filling it.
    /// </summary>
    public static void ParseStructArray_SSvPilotChipDisp (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvPilotChipDisp[] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary [stName];
            target = new SSvPilotChipDisp[list.Count];
            int t0 = 0;
            foreach (object item in list) {
                target[t0] = new SSvPilotChipDisp();
                System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)item;
                // Every element is filled in place through the array slot's ref.
                ParseStruct_SSvPilotChipDisp_Core(dict, ref target[t0], ref stringBuilder);
                t0++; 
            }
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    /// <summary>
    /// Jagged SSvPilotChipDisp reader. Each inner list is parsed into its own row.
    /// </summary>
    public static void ParseStructArrayArray_SSvPilotChipDisp(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvPilotChipDisp[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary [stName];
            target = new SSvPilotChipDisp[list.Count][];
            int t0 = 0;
            foreach (System.Collections.Generic.List<object> innerList in list) {
                target[t0] = new SSvPilotChipDisp[innerList.Count];
                int t1 = 0;
                foreach (object item in innerList) {
                    target[t0][t1] = new SSvPilotChipDisp();
                    System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)item;
                    ParseStruct_SSvPilotChipDisp_Core(dict, ref target[t0][t1], ref stringBuilder);
                    t1++; 
                }
                t0++;
            }
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    
    /// <summary>
    /// A smaller display record with only image (string) and param (int). It reads the same two
    /// keys that SSvPilotChipDisp also reads.
    /// </summary>
    private static void ParseStruct_SSvPilotChipDisp2_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvPilotChipDisp2 target, ref System.Text.StringBuilder stringBuilder)
    {
        ParseString(dictionary, "image", ref target.image, ref stringBuilder);
        ParseInt(dictionary, "param", ref target.param, ref stringBuilder);
        
    }
    
    /// <summary>
    /// Single-record reader for SSvPilotChipDisp2, following the same check-allocate-cast-fill
    /// order as the other wrappers.
    /// </summary>
    public static void ParseStruct_SSvPilotChipDisp2 (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvPilotChipDisp2 target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            target = new SSvPilotChipDisp2();
            System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvPilotChipDisp2_Core(dict, ref target, ref stringBuilder);
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    /// <summary>
    /// Reads a list of SSvPilotChipDisp2 records. The output length always equals the input list's
    /// count.
    /// </summary>
    public static void ParseStructArray_SSvPilotChipDisp2 (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvPilotChipDisp2[] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary [stName];
            target = new SSvPilotChipDisp2[list.Count];
            int t0 = 0;
            foreach (object item in list) {
                target[t0] = new SSvPilotChipDisp2();
                System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)item;
                ParseStruct_SSvPilotChipDisp2_Core(dict, ref target[t0], ref stringBuilder);
                t0++; 
            }
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    /// <summary>
    /// Jagged SSvPilotChipDisp2 reader. A null or non-list row throws, and rows parsed before it
    /// stay in the new target.
    /// </summary>
    public static void ParseStructArrayArray_SSvPilotChipDisp2(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvPilotChipDisp2[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary [stName];
            target = new SSvPilotChipDisp2[list.Count][];
            int t0 = 0;
            foreach (System.Collections.Generic.List<object> innerList in list) {
                target[t0] = new SSvPilotChipDisp2[innerList.Count];
                int t1 = 0;
                foreach (object item in innerList) {
                    target[t0][t1] = new SSvPilotChipDisp2();
                    System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)item;
                    ParseStruct_SSvPilotChipDisp2_Core(dict, ref target[t0][t1], ref stringBuilder);
                    t1++; 
                }
                t0++;
            }
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    
    /// <summary>
    /// Fills an SSvPresentList from seven keys. uid and r_time are longs, text is a string, and
    /// type, pid, num and vid are ints.
    /// </summary>
    private static void ParseStruct_SSvPresentList_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvPresentList target, ref System.Text.StringBuilder stringBuilder)
    {
        // uid is read as a long, while the other id-like fields in this record, pid and vid, are
        // ints.
        ParseLong(dictionary, "uid", ref target.uid, ref stringBuilder);
        ParseString(dictionary, "text", ref target.text, ref stringBuilder);
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseInt(dictionary, "pid", ref target.pid, ref stringBuilder);
        ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
        // r_time is read as a long, matching the long "time" field of the history record below.
        ParseLong(dictionary, "r_time", ref target.r_time, ref stringBuilder);
        ParseInt(dictionary, "vid", ref target.vid, ref stringBuilder);
        
    }
    
    /// <summary>
    /// Single-record reader for SSvPresentList, with the same missing-key behaviour as the other
    /// wrappers.
    /// </summary>
    public static void ParseStruct_SSvPresentList (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvPresentList target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            target = new SSvPresentList();
            System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvPresentList_Core(dict, ref target, ref stringBuilder);
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    /// <summary>
    /// Reads a list of present entries in the order they arrive. No sorting or de-duplication by
    /// uid happens here.
    /// </summary>
    public static void ParseStructArray_SSvPresentList (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvPresentList[] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary [stName];
            target = new SSvPresentList[list.Count];
            int t0 = 0;
            foreach (object item in list) {
                target[t0] = new SSvPresentList();
                System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)item;
                // Each present record is filled from its own dictionary through the array-slot
                // ref.
                ParseStruct_SSvPresentList_Core(dict, ref target[t0], ref stringBuilder);
                t0++; 
            }
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    /// <summary>
    /// Jagged present-list reader. Row and column lengths follow the input lists exactly.
    /// </summary>
    public static void ParseStructArrayArray_SSvPresentList(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvPresentList[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary [stName];
            target = new SSvPresentList[list.Count][];
            int t0 = 0;
            foreach (System.Collections.Generic.List<object> innerList in list) {
                target[t0] = new SSvPresentList[innerList.Count];
                int t1 = 0;
                foreach (object item in innerList) {
                    target[t0][t1] = new SSvPresentList();
                    System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)item;
                    ParseStruct_SSvPresentList_Core(dict, ref target[t0][t1], ref stringBuilder);
                    t1++; 
                }
                t0++;
            }
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    
    /// <summary>
    /// Fills an SSvPresentHistoryList. It shares uid, text, type and pid with SSvPresentList, but
    /// has "time" instead of "r_time" and adds name, rarity, equip and is_sell.
    /// </summary>
    private static void ParseStruct_SSvPresentHistoryList_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvPresentHistoryList target, ref System.Text.StringBuilder stringBuilder)
    {
        ParseLong(dictionary, "uid", ref target.uid, ref stringBuilder);
        ParseString(dictionary, "text", ref target.text, ref stringBuilder);
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseInt(dictionary, "pid", ref target.pid, ref stringBuilder);
        ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
        ParseLong(dictionary, "time", ref target.time, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "rarity", ref target.rarity, ref stringBuilder);
        ParseInt(dictionary, "equip", ref target.equip, ref stringBuilder);
        // is_sell is read as an int here, whereas the flag-like fields in the pilot-chip records
        // are bytes.
        ParseInt(dictionary, "is_sell", ref target.is_sell, ref stringBuilder);
        
    }
    
    /// <summary>
    /// Single-record reader for SSvPresentHistoryList. The value under stName must be a dictionary,
    /// or the cast throws.
    /// </summary>
    public static void ParseStruct_SSvPresentHistoryList (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvPresentHistoryList target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            target = new SSvPresentHistoryList();
            System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvPresentHistoryList_Core(dict, ref target, ref stringBuilder);
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    /// <summary>
    /// Reads a list of present-history entries, one fresh instance per element.
    /// </summary>
    public static void ParseStructArray_SSvPresentHistoryList (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvPresentHistoryList[] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary [stName];
            // The length matches the incoming list. For example, 0 entries give an empty array,
            // not null.
            target = new SSvPresentHistoryList[list.Count];
            int t0 = 0;
            foreach (object item in list) {
                target[t0] = new SSvPresentHistoryList();
                System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)item;
                ParseStruct_SSvPresentHistoryList_Core(dict, ref target[t0], ref stringBuilder);
                t0++; 
            }
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    /// <summary>
    /// Jagged present-history reader. Each inner list becomes one row of history records.
    /// </summary>
    public static void ParseStructArrayArray_SSvPresentHistoryList(System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvPresentHistoryList[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary [stName];
            target = new SSvPresentHistoryList[list.Count][];
            int t0 = 0;
            foreach (System.Collections.Generic.List<object> innerList in list) {
                target[t0] = new SSvPresentHistoryList[innerList.Count];
                int t1 = 0;
                foreach (object item in innerList) {
                    target[t0][t1] = new SSvPresentHistoryList();
                    System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)item;
                    ParseStruct_SSvPresentHistoryList_Core(dict, ref target[t0][t1], ref stringBuilder);
                    t1++; 
                }
                t0++;
            }
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    
    /// <summary>
    /// Fills an SSvPresentArenaParts from scalar keys plus a nested "sub" list. The a_ fields and
    /// m_ fields each form a type/value pair, with an int type and a float value.
    /// </summary>
    private static void ParseStruct_SSvPresentArenaParts_Core(System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvPresentArenaParts target, ref System.Text.StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "equip", ref target.equip, ref stringBuilder);
        ParseInt(dictionary, "rarity", ref target.rarity, ref stringBuilder);
        ParseInt(dictionary, "attr", ref target.attr, ref stringBuilder);
        ParseInt(dictionary, "a_num", ref target.a_num, ref stringBuilder);
        ParseInt(dictionary, "a_type", ref target.a_type, ref stringBuilder);
        ParseFloat(dictionary, "a_val", ref target.a_val, ref stringBuilder);
        ParseInt(dictionary, "m_type", ref target.m_type, ref stringBuilder);
        ParseFloat(dictionary, "m_val", ref target.m_val, ref stringBuilder);
        // "sub" is expected to hold a list inside this record, and it is parsed into target.sub by
        // the SSvSubParts array reader. One part can therefore carry several sub-records.
        ParseStructArray_SSvSubParts(dictionary, "sub", ref target.sub, ref stringBuilder);
        
    }
    
    /// <summary>
    /// Single-record reader for SSvPresentArenaParts. A new instance is created, so target.sub is
    /// rebuilt rather than merged with any earlier sub array.
    /// </summary>
    public static void ParseStruct_SSvPresentArenaParts (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvPresentArenaParts target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            target = new SSvPresentArenaParts();
            System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvPresentArenaParts_Core(dict, ref target, ref stringBuilder);
        }
        else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    /// <summary>
    /// Reads a list of arena-part records. Each element triggers its own nested "sub" array parse
    /// inside Core.
    /// </summary>
    public static void ParseStructArray_SSvPresentArenaParts (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SSvPresentArenaParts[] target, ref System.Text.StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) {
            System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)dictionary [stName];
            // The outer array length equals the number of parts. Each part's sub array is sized
            // separately from its own "sub" list.
            target = new SSvPresentArenaParts[list.Count];
            int t0 = 0;
            foreach (object item in list) {
                target[t0] = new SSvPresentArenaParts();
                System.Collections.Generic.Dictionary<string, object> dict = (System.Collections.Generic.Dictionary<string, object>)item;
                // The ref to target[t0] lets the nested sub-array reader assign target[t0].sub
                // directly in the stored element.
                ParseStruct_SSvPresentArenaParts_Core(dict, ref target[t0], ref stringBuilder);
                t0++; 
            }
        }
        else {
            // A missing list key appends the error line and leaves any earlier arena-part array in
            // place.
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
}
