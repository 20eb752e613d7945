/*
 * Turns a reply that has already been decoded into nested string-keyed dictionaries and object
 * lists into typed records, copying each value into the matching field. Each record type has three
 * readers that work as a set. A private core fills the fields of a given record from one
 * dictionary. A public single reader looks up a key and passes its sub-dictionary to the core, and
 * a public array reader sizes an array to a list and runs the core once per element. Cores call
 * the field readers and other records' readers, so nested records are filled depth first in field
 * order, and one StringBuilder passed through every call collects a line for each missing key
 * while reading carries on.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Readers for the records that replies carry and no other piece reads, in the same shape as the
/// other record readers: each field under the key of its own name.
/// </summary>
public partial class ServerResponseParseHelper
{
    /// <summary>
    /// Fills an existing clear team record from one dictionary, one field at a time in the order
    /// listed, so any error lines the field readers add come out in that order. It never creates
    /// the record. Both public readers below assign a new one to target first, and target is passed
    /// by reference so the fields land in the caller's variable or array slot.
    /// </summary>
    private static void ParseStruct_SSvArenaSeihaClearTeam_Core(Dictionary<string, object> dictionary, ref SSvArenaSeihaClearTeam target, ref StringBuilder stringBuilder)
    {
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseInt(dictionary, "c_id", ref target.c_id, ref stringBuilder);
        ParseInt(dictionary, "c_lv", ref target.c_lv, ref stringBuilder);
        // time goes through the long reader while rank and c_lv use the int reader. A ref argument
        // must match the field's type exactly, so changing the reader for a key means changing the
        // field's type too, or the call will not compile.
        ParseLong(dictionary, "time", ref target.time, ref stringBuilder);
        // The same dictionary is passed on, so unit_list is looked up inside this team, not at the
        // reply's top level. If the key is absent, the team's unit_list keeps the value the new
        // record started with, and the line "convert error unit_list" is appended.
        ParseStructArray_SSvArenaSeihaClearUnit(dictionary, "unit_list", ref target.unit_list, ref stringBuilder);
    }

    /// <summary>
    /// Fills a new record only when stName exists in the dictionary. For stName "team" on a
    /// dictionary without that key, target is left exactly as the caller passed it and "convert
    /// error team" is appended. No exception is raised, so a caller reading several keys carries on
    /// with the next one.
    /// </summary>
    public static void ParseStruct_SSvArenaSeihaClearTeam(Dictionary<string, object> dictionary, string stName, ref SSvArenaSeihaClearTeam target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            // The new record replaces target before the value is cast. If the stored value is not
            // a Dictionary<string, object>, the cast throws InvalidCastException and the caller is
            // left holding this unfilled record.
            target = new SSvArenaSeihaClearTeam();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvArenaSeihaClearTeam_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds an array from the list stored under stName, with one record per list element in list
    /// order. A list of three dictionaries gives an array of length 3, with index running 0, 1, 2
    /// and ending at 3, the list's count. An empty list gives an empty array and no error line. A
    /// missing key leaves target unchanged and appends one line.
    /// </summary>
    public static void ParseStructArray_SSvArenaSeihaClearTeam(Dictionary<string, object> dictionary, string stName, ref SSvArenaSeihaClearTeam[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // The whole array replaces target before any element is read. If an element is not a
            // dictionary, its cast throws partway through, and the caller keeps an array whose
            // earlier slots are filled and whose later slots hold the element type's default.
            target = new SSvArenaSeihaClearTeam[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                // Each slot gets a fresh record before its core runs, because the core only
                // assigns fields. target[index] is passed by reference, so the core writes into
                // the array slot itself.
                target[index] = new SSvArenaSeihaClearTeam();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvArenaSeihaClearTeam_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills an enemy team record, mixing plain values with nested records. These are a raid boss
    /// list read by the array reader further down, a unit list, a single unit under gunit and a
    /// captain under captain. Each nested reader looks up its key in this same dictionary and adds
    /// its own line when the key is absent, so a missing nested record never stops the remaining
    /// fields from being read.
    /// </summary>
    private static void ParseStruct_SSvArenaSeihaEnemyTeam_Core(Dictionary<string, object> dictionary, ref SSvArenaSeihaEnemyTeam target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "wave_id", ref target.wave_id, ref stringBuilder);
        ParseInt(dictionary, "wave_cnt", ref target.wave_cnt, ref stringBuilder);
        ParseInt(dictionary, "wave_max", ref target.wave_max, ref stringBuilder);
        ParseInt(dictionary, "win_cond", ref target.win_cond, ref stringBuilder);
        // boss_list is read as a plain int array. raid_boss_list, on the next line, must instead
        // be a list of dictionaries, each turned into a raid boss record with three fields of its
        // own.
        ParseIntArray(dictionary, "boss_list", ref target.boss_list, ref stringBuilder);
        ParseStructArray_SSvArenaSeihaRaidBoss(dictionary, "raid_boss_list", ref target.raid_boss_list, ref stringBuilder);
        ParseInt(dictionary, "leader", ref target.leader, ref stringBuilder);
        ParseInt(dictionary, "posi", ref target.posi, ref stringBuilder);
        // Error lines carry only the key, not the enclosing record. So "convert error unit_list"
        // may come from this team or from an arena clear team, which uses the same key for a
        // different unit type.
        ParseStructArray_SSvUnit(dictionary, "unit_list", ref target.unit_list, ref stringBuilder);
        // gunit is a single dictionary read by the single unit reader, while unit_list just above
        // is a list read by the array reader. Swapping the two calls would make the casts inside
        // them throw on real data.
        ParseStruct_SSvUnit(dictionary, "gunit", ref target.gunit, ref stringBuilder);
        ParseStruct_SSvCaptain(dictionary, "captain", ref target.captain, ref stringBuilder);
        ParseString(dictionary, "team_name", ref target.team_name, ref stringBuilder);
        ParseInt(dictionary, "img", ref target.img, ref stringBuilder);
        ParseString(dictionary, "bgm1", ref target.bgm1, ref stringBuilder);
        ParseString(dictionary, "bgm2", ref target.bgm2, ref stringBuilder);
        ParseInt(dictionary, "bgm2_cond_type", ref target.bgm2_cond_type, ref stringBuilder);
        ParseInt(dictionary, "bgm2_cond_val", ref target.bgm2_cond_val, ref stringBuilder);
    }

    /// <summary>
    /// Reads one enemy team under stName into a new record. On a missing key, target stays as
    /// passed and "convert error " followed by stName is appended. A present key whose value is not
    /// a dictionary makes the cast throw after target has already been replaced.
    /// </summary>
    public static void ParseStruct_SSvArenaSeihaEnemyTeam(Dictionary<string, object> dictionary, string stName, ref SSvArenaSeihaEnemyTeam target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvArenaSeihaEnemyTeam();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvArenaSeihaEnemyTeam_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Reads a list of enemy team dictionaries into an array the size of the list, filling each
    /// slot through the same core as the single reader. For a two-team list the array has length 2
    /// and the core runs twice, and each run also reads that team's own boss, unit and captain
    /// records.
    /// </summary>
    public static void ParseStructArray_SSvArenaSeihaEnemyTeam(Dictionary<string, object> dictionary, string stName, ref SSvArenaSeihaEnemyTeam[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // target is replaced before the loop, so a failed cast on the second team leaves the
            // caller an array in which only the first team is filled.
            target = new SSvArenaSeihaEnemyTeam[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvArenaSeihaEnemyTeam();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvArenaSeihaEnemyTeam_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Copies qid and then ap from one dictionary into an existing record. What happens to a field
    /// whose key is absent is decided by the int reader, not by this method.
    /// </summary>
    private static void ParseStruct_SSvCampaignApList_Core(Dictionary<string, object> dictionary, ref SSvCampaignApList target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "qid", ref target.qid, ref stringBuilder);
        ParseInt(dictionary, "ap", ref target.ap, ref stringBuilder);
    }

    /// <summary>
    /// Fills a new record from the dictionary under stName when the key exists. Otherwise target
    /// keeps its old value and one line naming stName is appended to the shared builder.
    /// </summary>
    public static void ParseStruct_SSvCampaignApList(Dictionary<string, object> dictionary, string stName, ref SSvCampaignApList target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvCampaignApList();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvCampaignApList_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// A list of, say, four qid and ap pairs becomes an array of four records in list order, with
    /// index ending at 4. An empty list becomes an empty array with no error line.
    /// </summary>
    public static void ParseStructArray_SSvCampaignApList(Dictionary<string, object> dictionary, string stName, ref SSvCampaignApList[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // The array is handed to the caller before the loop, so an element that fails its cast
            // leaves the later slots unfilled in the array the caller sees.
            target = new SSvCampaignApList[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvCampaignApList();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvCampaignApList_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills a campaign record. The end is read twice, as text under end by the string reader and
    /// as a number under end_ms by the long reader, so the two fields are set independently from
    /// two separate keys.
    /// </summary>
    private static void ParseStruct_SSvCampaignList_Core(Dictionary<string, object> dictionary, ref SSvCampaignList target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "cid", ref target.cid, ref stringBuilder);
        ParseInt(dictionary, "qtype", ref target.qtype, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseString(dictionary, "end", ref target.end, ref stringBuilder);
        ParseLong(dictionary, "end_ms", ref target.end_ms, ref stringBuilder);
        ParseInt(dictionary, "sid", ref target.sid, ref stringBuilder);
        // param is the only float field here. It needs the float reader because the field is
        // passed by reference and must match its declared type.
        ParseFloat(dictionary, "param", ref target.param, ref stringBuilder);
        ParseInt(dictionary, "ctype", ref target.ctype, ref stringBuilder);
    }

    /// <summary>
    /// A present stName replaces target with a new campaign record filled by the core. An absent
    /// one leaves target alone and appends one line, so the caller can tell the two apart only
    /// through the builder.
    /// </summary>
    public static void ParseStruct_SSvCampaignList(Dictionary<string, object> dictionary, string stName, ref SSvCampaignList target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvCampaignList();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvCampaignList_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Turns a list of campaign dictionaries into an array of the same length and order. Each
    /// element gets its own new record, so no two slots share state.
    /// </summary>
    public static void ParseStructArray_SSvCampaignList(Dictionary<string, object> dictionary, string stName, ref SSvCampaignList[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvCampaignList[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvCampaignList();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvCampaignList_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills a drop record. rate goes through the float reader and every other key through the int
    /// reader, in the order listed, which is also the order of any error lines these readers add.
    /// </summary>
    private static void ParseStruct_SSvEnemyDrop_Core(Dictionary<string, object> dictionary, ref SSvEnemyDrop target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseFloat(dictionary, "rate", ref target.rate, ref stringBuilder);
        ParseInt(dictionary, "enemy", ref target.enemy, ref stringBuilder);
        ParseInt(dictionary, "box_type", ref target.box_type, ref stringBuilder);
        ParseInt(dictionary, "prize_type", ref target.prize_type, ref stringBuilder);
        ParseInt(dictionary, "prize_id", ref target.prize_id, ref stringBuilder);
        ParseInt(dictionary, "prize_num", ref target.prize_num, ref stringBuilder);
    }

    /// <summary>
    /// Reads one drop record under stName. The value must be a dictionary; anything else throws at
    /// the cast after target has already been replaced with a new record.
    /// </summary>
    public static void ParseStruct_SSvEnemyDrop(Dictionary<string, object> dictionary, string stName, ref SSvEnemyDrop target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvEnemyDrop();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvEnemyDrop_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Reads a list of drop dictionaries. A list of five drops yields an array of length 5, with
    /// the core run once per element and index ending at 5.
    /// </summary>
    public static void ParseStructArray_SSvEnemyDrop(Dictionary<string, object> dictionary, string stName, ref SSvEnemyDrop[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvEnemyDrop[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvEnemyDrop();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvEnemyDrop_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Reads three int fields, topic1 to topic3, from the dictionary into an existing record.
    /// </summary>
    private static void ParseStruct_SSvEnemyRank_Core(Dictionary<string, object> dictionary, ref SSvEnemyRank target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "topic1", ref target.topic1, ref stringBuilder);
        ParseInt(dictionary, "topic2", ref target.topic2, ref stringBuilder);
        ParseInt(dictionary, "topic3", ref target.topic3, ref stringBuilder);
    }

    /// <summary>
    /// Wraps the core for a record stored under stName, appending "convert error " plus stName when
    /// that key is missing.
    /// </summary>
    public static void ParseStruct_SSvEnemyRank(Dictionary<string, object> dictionary, string stName, ref SSvEnemyRank target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvEnemyRank();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvEnemyRank_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Sizes the array from the list count before reading any element, so the array length always
    /// equals the list length, even when an element's keys are missing.
    /// </summary>
    public static void ParseStructArray_SSvEnemyRank(Dictionary<string, object> dictionary, string stName, ref SSvEnemyRank[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvEnemyRank[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvEnemyRank();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvEnemyRank_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills a wave record and then its enemies. The last step reads the list under enemy with the
    /// enemy array reader defined lower down, so each wave builds its own enemy array from its own
    /// dictionary.
    /// </summary>
    private static void ParseStruct_SSvEnemyWave_Core(Dictionary<string, object> dictionary, ref SSvEnemyWave target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "wave_id", ref target.wave_id, ref stringBuilder);
        ParseInt(dictionary, "wave_cnt", ref target.wave_cnt, ref stringBuilder);
        ParseInt(dictionary, "win_cond", ref target.win_cond, ref stringBuilder);
        // Here time goes through the int reader, whereas both clear team records read their time
        // key with the long reader. Each call has to match the type of its own field.
        ParseInt(dictionary, "time", ref target.time, ref stringBuilder);
        ParseInt(dictionary, "stage_id", ref target.stage_id, ref stringBuilder);
        ParseInt(dictionary, "mapset_id", ref target.mapset_id, ref stringBuilder);
        ParseString(dictionary, "bgm", ref target.bgm, ref stringBuilder);
        ParseString(dictionary, "bgm_title", ref target.bgm_title, ref stringBuilder);
        ParseStructArray_SSvEnemy(dictionary, "enemy", ref target.enemy, ref stringBuilder);
    }

    /// <summary>
    /// Reads one wave under stName. Its enemies are read inside the core, so a missing enemy key
    /// adds "convert error enemy" while the wave itself still counts as read.
    /// </summary>
    public static void ParseStruct_SSvEnemyWave(Dictionary<string, object> dictionary, string stName, ref SSvEnemyWave target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvEnemyWave();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvEnemyWave_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Reads a list of waves. With two waves of five enemies each, the outer array gets length 2
    /// and the enemy array reader runs once per wave, building two arrays of length 5.
    /// </summary>
    public static void ParseStructArray_SSvEnemyWave(Dictionary<string, object> dictionary, string stName, ref SSvEnemyWave[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvEnemyWave[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvEnemyWave();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvEnemyWave_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Copies qid, status and cost, in that order, into an existing record.
    /// </summary>
    private static void ParseStruct_SSvQuestArenaSeihaList_Core(Dictionary<string, object> dictionary, ref SSvQuestArenaSeihaList target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "qid", ref target.qid, ref stringBuilder);
        ParseInt(dictionary, "status", ref target.status, ref stringBuilder);
        ParseInt(dictionary, "cost", ref target.cost, ref stringBuilder);
    }

    /// <summary>
    /// Replaces target only when stName is present. A missing key appends one error line and leaves
    /// target as the caller passed it.
    /// </summary>
    public static void ParseStruct_SSvQuestArenaSeihaList(Dictionary<string, object> dictionary, string stName, ref SSvQuestArenaSeihaList target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvQuestArenaSeihaList();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvQuestArenaSeihaList_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds one record per list element in list order. An empty list yields a zero-length array
    /// and appends nothing.
    /// </summary>
    public static void ParseStructArray_SSvQuestArenaSeihaList(Dictionary<string, object> dictionary, string stName, ref SSvQuestArenaSeihaList[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvQuestArenaSeihaList[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvQuestArenaSeihaList();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvQuestArenaSeihaList_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills a quest list record with eleven int fields, read in the listed order. Adding a key
    /// here needs a matching field of type int on the record, because it is passed by reference.
    /// </summary>
    private static void ParseStruct_SSvQuestList_Core(Dictionary<string, object> dictionary, ref SSvQuestList target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "qid", ref target.qid, ref stringBuilder);
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseInt(dictionary, "status", ref target.status, ref stringBuilder);
        ParseInt(dictionary, "t1", ref target.t1, ref stringBuilder);
        ParseInt(dictionary, "t2", ref target.t2, ref stringBuilder);
        ParseInt(dictionary, "t3", ref target.t3, ref stringBuilder);
        ParseInt(dictionary, "t4", ref target.t4, ref stringBuilder);
        ParseInt(dictionary, "r_cnt", ref target.r_cnt, ref stringBuilder);
        ParseInt(dictionary, "skip", ref target.skip, ref stringBuilder);
        ParseInt(dictionary, "sp", ref target.sp, ref stringBuilder);
    }

    /// <summary>
    /// Reads one quest record from the dictionary under stName, creating it before the cast, so a
    /// non-dictionary value throws with target already replaced.
    /// </summary>
    public static void ParseStruct_SSvQuestList(Dictionary<string, object> dictionary, string stName, ref SSvQuestList target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvQuestList();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvQuestList_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Reads a list of quest dictionaries. A list of 10 yields an array of 10, and the index
    /// counter matches the foreach position at every step.
    /// </summary>
    public static void ParseStructArray_SSvQuestList(Dictionary<string, object> dictionary, string stName, ref SSvQuestList[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvQuestList[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvQuestList();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvQuestList_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Reads no keys, so a record filled here keeps every field as its constructor leaves it. The
    /// dictionary and builder are still passed in, which keeps this core callable in the same way
    /// as every other core.
    /// </summary>
    private static void ParseStruct_SSvQuestResultCard_Core(Dictionary<string, object> dictionary, ref SSvQuestResultCard target, ref StringBuilder stringBuilder)
    {

    }

    /// <summary>
    /// Even with an empty core, a present stName still gives target a new record, and its value
    /// must still cast to a dictionary or the cast throws.
    /// </summary>
    public static void ParseStruct_SSvQuestResultCard(Dictionary<string, object> dictionary, string stName, ref SSvQuestResultCard target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvQuestResultCard();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvQuestResultCard_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Each list element must still cast to a dictionary even though nothing is read from it. A
    /// list of three empty dictionaries yields three default records.
    /// </summary>
    public static void ParseStructArray_SSvQuestResultCard(Dictionary<string, object> dictionary, string stName, ref SSvQuestResultCard[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvQuestResultCard[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvQuestResultCard();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvQuestResultCard_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills a result prize record with eight int fields, from drop_id through box_type, in the
    /// listed order.
    /// </summary>
    private static void ParseStruct_SSvQuestResultPrize_Core(Dictionary<string, object> dictionary, ref SSvQuestResultPrize target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "drop_id", ref target.drop_id, ref stringBuilder);
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
        ParseInt(dictionary, "is_new", ref target.is_new, ref stringBuilder);
        ParseInt(dictionary, "is_new_u", ref target.is_new_u, ref stringBuilder);
        ParseInt(dictionary, "is_new_ps", ref target.is_new_ps, ref stringBuilder);
        ParseInt(dictionary, "box_type", ref target.box_type, ref stringBuilder);
    }

    /// <summary>
    /// Reads one result prize under stName, or appends a line naming stName when it is missing.
    /// </summary>
    public static void ParseStruct_SSvQuestResultPrize(Dictionary<string, object> dictionary, string stName, ref SSvQuestResultPrize target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvQuestResultPrize();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvQuestResultPrize_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Turns a list of prize dictionaries into an array of new records. The array is assigned to
    /// target before the loop, so a bad element leaves a partly filled array behind.
    /// </summary>
    public static void ParseStructArray_SSvQuestResultPrize(Dictionary<string, object> dictionary, string stName, ref SSvQuestResultPrize[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvQuestResultPrize[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvQuestResultPrize();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvQuestResultPrize_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills a result rank record: rank, three cl values, s_prize and two is_new flags, all read
    /// with the int reader.
    /// </summary>
    private static void ParseStruct_SSvQuestResultRank_Core(Dictionary<string, object> dictionary, ref SSvQuestResultRank target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseInt(dictionary, "cl1", ref target.cl1, ref stringBuilder);
        ParseInt(dictionary, "cl2", ref target.cl2, ref stringBuilder);
        ParseInt(dictionary, "cl3", ref target.cl3, ref stringBuilder);
        ParseInt(dictionary, "s_prize", ref target.s_prize, ref stringBuilder);
        ParseInt(dictionary, "is_new_u", ref target.is_new_u, ref stringBuilder);
        ParseInt(dictionary, "is_new_ps", ref target.is_new_ps, ref stringBuilder);
    }

    /// <summary>
    /// Wraps the rank core. The record is created only when stName exists, so on a miss the
    /// caller's previous value survives.
    /// </summary>
    public static void ParseStruct_SSvQuestResultRank(Dictionary<string, object> dictionary, string stName, ref SSvQuestResultRank target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvQuestResultRank();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvQuestResultRank_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Reads one rank record per list element, keeping list order, so slot i always comes from
    /// element i.
    /// </summary>
    public static void ParseStructArray_SSvQuestResultRank(Dictionary<string, object> dictionary, string stName, ref SSvQuestResultRank[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvQuestResultRank[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvQuestResultRank();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvQuestResultRank_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Copies qid and status into an existing record. These are the same first two keys as the
    /// arena version above, which also reads cost.
    /// </summary>
    private static void ParseStruct_SSvQuestSeihaList_Core(Dictionary<string, object> dictionary, ref SSvQuestSeihaList target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "qid", ref target.qid, ref stringBuilder);
        ParseInt(dictionary, "status", ref target.status, ref stringBuilder);
    }

    /// <summary>
    /// Reads one record under stName, or leaves target untouched and appends one error line.
    /// </summary>
    public static void ParseStruct_SSvQuestSeihaList(Dictionary<string, object> dictionary, string stName, ref SSvQuestSeihaList target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvQuestSeihaList();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvQuestSeihaList_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Reads the list under stName into an array of the same length. Zero elements give an empty
    /// array and no error line.
    /// </summary>
    public static void ParseStructArray_SSvQuestSeihaList(Dictionary<string, object> dictionary, string stName, ref SSvQuestSeihaList[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvQuestSeihaList[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvQuestSeihaList();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvQuestSeihaList_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Copies uid and cnt into an existing album record.
    /// </summary>
    private static void ParseStruct_SSvQuestUnitAlbum_Core(Dictionary<string, object> dictionary, ref SSvQuestUnitAlbum target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "uid", ref target.uid, ref stringBuilder);
        ParseInt(dictionary, "cnt", ref target.cnt, ref stringBuilder);
    }

    /// <summary>
    /// Replaces target with a new album record filled from the dictionary under stName, or appends
    /// "convert error " and stName when it is absent.
    /// </summary>
    public static void ParseStruct_SSvQuestUnitAlbum(Dictionary<string, object> dictionary, string stName, ref SSvQuestUnitAlbum target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvQuestUnitAlbum();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvQuestUnitAlbum_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds an album array sized from the list count and fills each slot through the core in list
    /// order.
    /// </summary>
    public static void ParseStructArray_SSvQuestUnitAlbum(Dictionary<string, object> dictionary, string stName, ref SSvQuestUnitAlbum[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvQuestUnitAlbum[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvQuestUnitAlbum();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvQuestUnitAlbum_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Copies uid and did into an existing record.
    /// </summary>
    private static void ParseStruct_SSvQuestUnitOpen_Core(Dictionary<string, object> dictionary, ref SSvQuestUnitOpen target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "uid", ref target.uid, ref stringBuilder);
        ParseInt(dictionary, "did", ref target.did, ref stringBuilder);
    }

    /// <summary>
    /// Reads one record under stName into a new instance. A value that is not a dictionary throws
    /// at the cast.
    /// </summary>
    public static void ParseStruct_SSvQuestUnitOpen(Dictionary<string, object> dictionary, string stName, ref SSvQuestUnitOpen target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvQuestUnitOpen();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvQuestUnitOpen_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Turns the list under stName into an array of new records, one per element.
    /// </summary>
    public static void ParseStructArray_SSvQuestUnitOpen(Dictionary<string, object> dictionary, string stName, ref SSvQuestUnitOpen[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvQuestUnitOpen[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvQuestUnitOpen();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvQuestUnitOpen_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills a unit result prize. It shares type, id, num, is_new_u and is_new_ps with the quest
    /// result prize record, but reads none of drop_id, is_new or box_type.
    /// </summary>
    private static void ParseStruct_SSvQuestUnitResultPrize_Core(Dictionary<string, object> dictionary, ref SSvQuestUnitResultPrize target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
        ParseInt(dictionary, "is_new_u", ref target.is_new_u, ref stringBuilder);
        ParseInt(dictionary, "is_new_ps", ref target.is_new_ps, ref stringBuilder);
    }

    /// <summary>
    /// Reads one unit result prize under stName into a new record, or logs the missing key and
    /// leaves target unchanged.
    /// </summary>
    public static void ParseStruct_SSvQuestUnitResultPrize(Dictionary<string, object> dictionary, string stName, ref SSvQuestUnitResultPrize target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvQuestUnitResultPrize();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvQuestUnitResultPrize_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Reads a list of unit result prizes into an array in list order, with a fresh record per
    /// slot.
    /// </summary>
    public static void ParseStructArray_SSvQuestUnitResultPrize(Dictionary<string, object> dictionary, string stName, ref SSvQuestUnitResultPrize[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvQuestUnitResultPrize[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvQuestUnitResultPrize();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvQuestUnitResultPrize_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills a raid boss record. smashed, own, is_friend and is_member go through the byte reader;
    /// boss_id, validtime and retry_help_time through the long reader; the rest through the int and
    /// string readers. Each call must keep matching its field's type.
    /// </summary>
    private static void ParseStruct_SSvRaidBossInfo_Core(Dictionary<string, object> dictionary, ref SSvRaidBossInfo target, ref StringBuilder stringBuilder)
    {
        ParseByte(dictionary, "smashed", ref target.smashed, ref stringBuilder);
        ParseInt(dictionary, "raid_id", ref target.raid_id, ref stringBuilder);
        ParseInt(dictionary, "quest_id", ref target.quest_id, ref stringBuilder);
        ParseString(dictionary, "discoverer_name", ref target.discoverer_name, ref stringBuilder);
        ParseByte(dictionary, "own", ref target.own, ref stringBuilder);
        // The attacker list and the boss parameters are nested records read from this same
        // dictionary by readers further down. A missing attacker or boss_param key adds its own
        // line, and reading continues with boss_id.
        ParseStructArray_SSvAttacker(dictionary, "attacker", ref target.attacker, ref stringBuilder);
        ParseStruct_SSvBossParam(dictionary, "boss_param", ref target.boss_param, ref stringBuilder);
        ParseLong(dictionary, "boss_id", ref target.boss_id, ref stringBuilder);
        ParseLong(dictionary, "validtime", ref target.validtime, ref stringBuilder);
        ParseInt(dictionary, "discoverer", ref target.discoverer, ref stringBuilder);
        ParseByte(dictionary, "is_friend", ref target.is_friend, ref stringBuilder);
        ParseByte(dictionary, "is_member", ref target.is_member, ref stringBuilder);
        ParseLong(dictionary, "retry_help_time", ref target.retry_help_time, ref stringBuilder);
        ParseInt(dictionary, "help_count", ref target.help_count, ref stringBuilder);
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseString(dictionary, "mov", ref target.mov, ref stringBuilder);
        ParseInt(dictionary, "sp", ref target.sp, ref stringBuilder);
    }

    /// <summary>
    /// Reads one raid boss under stName. Its nested attacker array and boss parameters are filled
    /// inside the core, one level deeper.
    /// </summary>
    public static void ParseStruct_SSvRaidBossInfo(Dictionary<string, object> dictionary, string stName, ref SSvRaidBossInfo target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvRaidBossInfo();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvRaidBossInfo_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Reads a list of raid bosses. For two bosses with three attackers each, the result is an
    /// array of length 2 whose attacker arrays each have length 3.
    /// </summary>
    public static void ParseStructArray_SSvRaidBossInfo(Dictionary<string, object> dictionary, string stName, ref SSvRaidBossInfo[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvRaidBossInfo[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvRaidBossInfo();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvRaidBossInfo_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills a raid info record. The four point and time fields go through the long reader,
    /// raid_chip_open through the byte reader, and atk_info through the attack info array reader
    /// lower down, before the remaining name and int fields.
    /// </summary>
    private static void ParseStruct_SSvRaidInfo_Core(Dictionary<string, object> dictionary, ref SSvRaidInfo target, ref StringBuilder stringBuilder)
    {
        ParseLong(dictionary, "raid_st", ref target.raid_st, ref stringBuilder);
        ParseLong(dictionary, "raid_en", ref target.raid_en, ref stringBuilder);
        ParseLong(dictionary, "raid_pt", ref target.raid_pt, ref stringBuilder);
        ParseLong(dictionary, "raid_pt_next", ref target.raid_pt_next, ref stringBuilder);
        ParseInt(dictionary, "raid_defeate_cnt", ref target.raid_defeate_cnt, ref stringBuilder);
        ParseInt(dictionary, "raid_defeate_next", ref target.raid_defeate_next, ref stringBuilder);
        ParseInt(dictionary, "raid_rank", ref target.raid_rank, ref stringBuilder);
        ParseInt(dictionary, "raid_g_cnt", ref target.raid_g_cnt, ref stringBuilder);
        ParseInt(dictionary, "raid_reward_type", ref target.raid_reward_type, ref stringBuilder);
        ParseInt(dictionary, "raid_reward_id", ref target.raid_reward_id, ref stringBuilder);
        ParseInt(dictionary, "raid_reward_num", ref target.raid_reward_num, ref stringBuilder);
        ParseInt(dictionary, "raid_chip_cnt", ref target.raid_chip_cnt, ref stringBuilder);
        ParseByte(dictionary, "raid_chip_open", ref target.raid_chip_open, ref stringBuilder);
        ParseStructArray_SSvRaidAttackInfo(dictionary, "atk_info", ref target.atk_info, ref stringBuilder);
        ParseString(dictionary, "raid_name", ref target.raid_name, ref stringBuilder);
        ParseInt(dictionary, "raid_equip", ref target.raid_equip, ref stringBuilder);
        ParseInt(dictionary, "raid_rarity", ref target.raid_rarity, ref stringBuilder);
    }

    /// <summary>
    /// Reads one raid info record under stName into a new instance, appending one line to the
    /// builder when the key is missing.
    /// </summary>
    public static void ParseStruct_SSvRaidInfo(Dictionary<string, object> dictionary, string stName, ref SSvRaidInfo target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvRaidInfo();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvRaidInfo_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Reads a list of raid info dictionaries into an array sized to the list, calling the core
    /// once per element.
    /// </summary>
    public static void ParseStructArray_SSvRaidInfo(Dictionary<string, object> dictionary, string stName, ref SSvRaidInfo[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvRaidInfo[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvRaidInfo();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvRaidInfo_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills a clear team with the same first five keys as the arena clear team above. The last key
    /// here is seiha_unit, read by the seiha unit array reader, not unit_list, so the two record
    /// types are not interchangeable.
    /// </summary>
    private static void ParseStruct_SSvSeihaClearTeam_Core(Dictionary<string, object> dictionary, ref SSvSeihaClearTeam target, ref StringBuilder stringBuilder)
    {
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseInt(dictionary, "c_id", ref target.c_id, ref stringBuilder);
        ParseInt(dictionary, "c_lv", ref target.c_lv, ref stringBuilder);
        ParseLong(dictionary, "time", ref target.time, ref stringBuilder);
        ParseStructArray_SSvSeihaUnit(dictionary, "seiha_unit", ref target.seiha_unit, ref stringBuilder);
    }

    /// <summary>
    /// Reads one clear team under stName, creating the record before the cast, so a non-dictionary
    /// value throws with target already replaced.
    /// </summary>
    public static void ParseStruct_SSvSeihaClearTeam(Dictionary<string, object> dictionary, string stName, ref SSvSeihaClearTeam target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvSeihaClearTeam();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvSeihaClearTeam_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Reads a list of clear teams. Each team's unit array is built inside the core, so a
    /// three-team list runs the seiha unit array reader three times.
    /// </summary>
    public static void ParseStructArray_SSvSeihaClearTeam(Dictionary<string, object> dictionary, string stName, ref SSvSeihaClearTeam[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvSeihaClearTeam[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvSeihaClearTeam();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvSeihaClearTeam_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills a shop entry. start, end and img are read as strings, is_buy as a byte and the rest as
    /// ints, in the listed order.
    /// </summary>
    private static void ParseStruct_SSvShopList_Core(Dictionary<string, object> dictionary, ref SSvShopList target, ref StringBuilder stringBuilder)
    {
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseString(dictionary, "msg", ref target.msg, ref stringBuilder);
        ParseInt(dictionary, "label", ref target.label, ref stringBuilder);
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseInt(dictionary, "val", ref target.val, ref stringBuilder);
        ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
        ParseInt(dictionary, "priority", ref target.priority, ref stringBuilder);
        ParseInt(dictionary, "price", ref target.price, ref stringBuilder);
        ParseInt(dictionary, "bought", ref target.bought, ref stringBuilder);
        ParseInt(dictionary, "limit", ref target.limit, ref stringBuilder);
        ParseString(dictionary, "start", ref target.start, ref stringBuilder);
        ParseString(dictionary, "end", ref target.end, ref stringBuilder);
        ParseString(dictionary, "img", ref target.img, ref stringBuilder);
        ParseByte(dictionary, "is_buy", ref target.is_buy, ref stringBuilder);
    }

    /// <summary>
    /// Reads one shop entry under stName into a new record, or logs the missing key and leaves
    /// target as it was.
    /// </summary>
    public static void ParseStruct_SSvShopList(Dictionary<string, object> dictionary, string stName, ref SSvShopList target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvShopList();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvShopList_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Turns the list of shop entries into an array in list order. An empty list yields an empty
    /// array and no error line.
    /// </summary>
    public static void ParseStructArray_SSvShopList(Dictionary<string, object> dictionary, string stName, ref SSvShopList[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvShopList[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvShopList();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvShopList_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Copies three int counts (present, gacha and friend) into an existing record.
    /// </summary>
    private static void ParseStruct_SSvUserNewStock_Core(Dictionary<string, object> dictionary, ref SSvUserNewStock target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "present", ref target.present, ref stringBuilder);
        ParseInt(dictionary, "gacha", ref target.gacha, ref stringBuilder);
        ParseInt(dictionary, "friend", ref target.friend, ref stringBuilder);
    }

    /// <summary>
    /// Reads one record under stName, or appends "convert error " followed by stName when it is
    /// missing.
    /// </summary>
    public static void ParseStruct_SSvUserNewStock(Dictionary<string, object> dictionary, string stName, ref SSvUserNewStock target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvUserNewStock();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvUserNewStock_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Reads a list of these records into an array of the same length, one new record per element.
    /// </summary>
    public static void ParseStructArray_SSvUserNewStock(Dictionary<string, object> dictionary, string stName, ref SSvUserNewStock[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvUserNewStock[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvUserNewStock();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvUserNewStock_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills a stamina record with four groups of four int keys: current value, maximum, time and
    /// time maximum, for st, bp, ep and mp in turn.
    /// </summary>
    private static void ParseStruct_SSvUserStamina_Core(Dictionary<string, object> dictionary, ref SSvUserStamina target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "st", ref target.st, ref stringBuilder);
        ParseInt(dictionary, "st_max", ref target.st_max, ref stringBuilder);
        ParseInt(dictionary, "st_time", ref target.st_time, ref stringBuilder);
        ParseInt(dictionary, "st_time_max", ref target.st_time_max, ref stringBuilder);
        ParseInt(dictionary, "bp", ref target.bp, ref stringBuilder);
        ParseInt(dictionary, "bp_max", ref target.bp_max, ref stringBuilder);
        ParseInt(dictionary, "bp_time", ref target.bp_time, ref stringBuilder);
        ParseInt(dictionary, "bp_time_max", ref target.bp_time_max, ref stringBuilder);
        ParseInt(dictionary, "ep", ref target.ep, ref stringBuilder);
        ParseInt(dictionary, "ep_max", ref target.ep_max, ref stringBuilder);
        ParseInt(dictionary, "ep_time", ref target.ep_time, ref stringBuilder);
        ParseInt(dictionary, "ep_time_max", ref target.ep_time_max, ref stringBuilder);
        ParseInt(dictionary, "mp", ref target.mp, ref stringBuilder);
        ParseInt(dictionary, "mp_max", ref target.mp_max, ref stringBuilder);
        ParseInt(dictionary, "mp_time", ref target.mp_time, ref stringBuilder);
        ParseInt(dictionary, "mp_time_max", ref target.mp_time_max, ref stringBuilder);
    }

    /// <summary>
    /// Reads one stamina record under stName into a new instance, or logs the missing key.
    /// </summary>
    public static void ParseStruct_SSvUserStamina(Dictionary<string, object> dictionary, string stName, ref SSvUserStamina target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvUserStamina();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvUserStamina_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Reads a list of stamina records into an array in list order, with index ending at the list
    /// count.
    /// </summary>
    public static void ParseStructArray_SSvUserStamina(Dictionary<string, object> dictionary, string stName, ref SSvUserStamina[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvUserStamina[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvUserStamina();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvUserStamina_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills a user status record. It reads the same sixteen st, bp, ep and mp keys as the stamina
    /// record, surrounded by name, rank and exp fields and count and maximum pairs. It ends with
    /// the inventory list under i_list, read by the inventory array reader.
    /// </summary>
    private static void ParseStruct_SSvUserStatus_Core(Dictionary<string, object> dictionary, ref SSvUserStatus target, ref StringBuilder stringBuilder)
    {
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseInt(dictionary, "exp", ref target.exp, ref stringBuilder);
        ParseInt(dictionary, "exp_next", ref target.exp_next, ref stringBuilder);
        ParseInt(dictionary, "st", ref target.st, ref stringBuilder);
        ParseInt(dictionary, "st_max", ref target.st_max, ref stringBuilder);
        ParseInt(dictionary, "st_time", ref target.st_time, ref stringBuilder);
        ParseInt(dictionary, "st_time_max", ref target.st_time_max, ref stringBuilder);
        ParseInt(dictionary, "bp", ref target.bp, ref stringBuilder);
        ParseInt(dictionary, "bp_max", ref target.bp_max, ref stringBuilder);
        ParseInt(dictionary, "bp_time", ref target.bp_time, ref stringBuilder);
        ParseInt(dictionary, "bp_time_max", ref target.bp_time_max, ref stringBuilder);
        ParseInt(dictionary, "ep", ref target.ep, ref stringBuilder);
        ParseInt(dictionary, "ep_max", ref target.ep_max, ref stringBuilder);
        ParseInt(dictionary, "ep_time", ref target.ep_time, ref stringBuilder);
        ParseInt(dictionary, "ep_time_max", ref target.ep_time_max, ref stringBuilder);
        ParseInt(dictionary, "mp", ref target.mp, ref stringBuilder);
        ParseInt(dictionary, "mp_max", ref target.mp_max, ref stringBuilder);
        ParseInt(dictionary, "mp_time", ref target.mp_time, ref stringBuilder);
        ParseInt(dictionary, "mp_time_max", ref target.mp_time_max, ref stringBuilder);
        ParseInt(dictionary, "cost_max", ref target.cost_max, ref stringBuilder);
        ParseInt(dictionary, "cp_buy", ref target.cp_buy, ref stringBuilder);
        ParseInt(dictionary, "cp_free", ref target.cp_free, ref stringBuilder);
        ParseInt(dictionary, "c_frag", ref target.c_frag, ref stringBuilder);
        ParseInt(dictionary, "card", ref target.card, ref stringBuilder);
        ParseInt(dictionary, "card_max", ref target.card_max, ref stringBuilder);
        ParseInt(dictionary, "parts", ref target.parts, ref stringBuilder);
        ParseInt(dictionary, "parts_max", ref target.parts_max, ref stringBuilder);
        ParseInt(dictionary, "vparts", ref target.vparts, ref stringBuilder);
        ParseInt(dictionary, "vparts_max", ref target.vparts_max, ref stringBuilder);
        // The inventory list is read last and from this same dictionary, so a missing i_list adds
        // "convert error i_list" after all the plain fields are already set.
        ParseStructArray_SSvInventory(dictionary, "i_list", ref target.i_list, ref stringBuilder);
    }

    /// <summary>
    /// Reads one user status under stName. The new record replaces target before the cast, so a
    /// non-dictionary value throws with target already replaced.
    /// </summary>
    public static void ParseStruct_SSvUserStatus(Dictionary<string, object> dictionary, string stName, ref SSvUserStatus target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvUserStatus();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvUserStatus_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Reads a list of user status records, each with its own inventory array built inside the
    /// core.
    /// </summary>
    public static void ParseStructArray_SSvUserStatus(Dictionary<string, object> dictionary, string stName, ref SSvUserStatus[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvUserStatus[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvUserStatus();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvUserStatus_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills an arena clear unit. posi, limit and bonus go through the byte reader and the rest
    /// through the int reader. Unlike the seiha unit further down, it also reads p_chip_rank and
    /// starts with bid instead of posi.
    /// </summary>
    private static void ParseStruct_SSvArenaSeihaClearUnit_Core(Dictionary<string, object> dictionary, ref SSvArenaSeihaClearUnit target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "bid", ref target.bid, ref stringBuilder);
        ParseInt(dictionary, "lv", ref target.lv, ref stringBuilder);
        ParseByte(dictionary, "posi", ref target.posi, ref stringBuilder);
        ParseByte(dictionary, "limit", ref target.limit, ref stringBuilder);
        ParseInt(dictionary, "p_chip_bid", ref target.p_chip_bid, ref stringBuilder);
        ParseInt(dictionary, "p_chip_rank", ref target.p_chip_rank, ref stringBuilder);
        ParseByte(dictionary, "bonus", ref target.bonus, ref stringBuilder);
        ParseInt(dictionary, "skl_omega", ref target.skl_omega, ref stringBuilder);
        ParseInt(dictionary, "skl_xomega", ref target.skl_xomega, ref stringBuilder);
        ParseInt(dictionary, "pc_personalize_id", ref target.pc_personalize_id, ref stringBuilder);
    }

    /// <summary>
    /// Reads one arena clear unit under stName into a new record, or appends one error line.
    /// </summary>
    public static void ParseStruct_SSvArenaSeihaClearUnit(Dictionary<string, object> dictionary, string stName, ref SSvArenaSeihaClearUnit target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvArenaSeihaClearUnit();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvArenaSeihaClearUnit_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds the unit array that arena clear teams read from unit_list, one record per list
    /// element in order.
    /// </summary>
    public static void ParseStructArray_SSvArenaSeihaClearUnit(Dictionary<string, object> dictionary, string stName, ref SSvArenaSeihaClearUnit[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaSeihaClearUnit[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvArenaSeihaClearUnit();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvArenaSeihaClearUnit_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Copies raid_boss_id, atk_skill_id and atk_skill_lv into an existing record. Enemy teams read
    /// their raid_boss_list through the array reader below.
    /// </summary>
    private static void ParseStruct_SSvArenaSeihaRaidBoss_Core(Dictionary<string, object> dictionary, ref SSvArenaSeihaRaidBoss target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "raid_boss_id", ref target.raid_boss_id, ref stringBuilder);
        ParseInt(dictionary, "atk_skill_id", ref target.atk_skill_id, ref stringBuilder);
        ParseInt(dictionary, "atk_skill_lv", ref target.atk_skill_lv, ref stringBuilder);
    }

    /// <summary>
    /// Reads one raid boss entry under stName into a new record, or logs the missing key.
    /// </summary>
    public static void ParseStruct_SSvArenaSeihaRaidBoss(Dictionary<string, object> dictionary, string stName, ref SSvArenaSeihaRaidBoss target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvArenaSeihaRaidBoss();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvArenaSeihaRaidBoss_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Turns the list under stName into an array of raid boss entries. An empty list gives an empty
    /// array and no error line.
    /// </summary>
    public static void ParseStructArray_SSvArenaSeihaRaidBoss(Dictionary<string, object> dictionary, string stName, ref SSvArenaSeihaRaidBoss[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaSeihaRaidBoss[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvArenaSeihaRaidBoss();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvArenaSeihaRaidBoss_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills an enemy record with thirty-six int fields, read in the listed order. Every field here
    /// uses the int reader, including hp, raid_hp and raid_hp_max.
    /// </summary>
    private static void ParseStruct_SSvEnemy_Core(Dictionary<string, object> dictionary, ref SSvEnemy target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "enemy_type", ref target.enemy_type, ref stringBuilder);
        ParseInt(dictionary, "enemy_id", ref target.enemy_id, ref stringBuilder);
        ParseInt(dictionary, "hp", ref target.hp, ref stringBuilder);
        ParseInt(dictionary, "atk", ref target.atk, ref stringBuilder);
        ParseInt(dictionary, "def", ref target.def, ref stringBuilder);
        ParseInt(dictionary, "agi", ref target.agi, ref stringBuilder);
        ParseInt(dictionary, "recover", ref target.recover, ref stringBuilder);
        ParseInt(dictionary, "appear", ref target.appear, ref stringBuilder);
        ParseInt(dictionary, "wait_time", ref target.wait_time, ref stringBuilder);
        ParseInt(dictionary, "px", ref target.px, ref stringBuilder);
        ParseInt(dictionary, "py", ref target.py, ref stringBuilder);
        ParseInt(dictionary, "mana", ref target.mana, ref stringBuilder);
        ParseInt(dictionary, "move_type", ref target.move_type, ref stringBuilder);
        ParseInt(dictionary, "skill_id", ref target.skill_id, ref stringBuilder);
        ParseInt(dictionary, "skill_wait", ref target.skill_wait, ref stringBuilder);
        ParseInt(dictionary, "skill_time", ref target.skill_time, ref stringBuilder);
        ParseInt(dictionary, "skill_notice", ref target.skill_notice, ref stringBuilder);
        ParseInt(dictionary, "seiryoku", ref target.seiryoku, ref stringBuilder);
        ParseInt(dictionary, "repeat", ref target.repeat, ref stringBuilder);
        ParseInt(dictionary, "skl_u1", ref target.skl_u1, ref stringBuilder);
        ParseInt(dictionary, "skl_u2", ref target.skl_u2, ref stringBuilder);
        ParseInt(dictionary, "skl_u3", ref target.skl_u3, ref stringBuilder);
        ParseInt(dictionary, "skl_u4", ref target.skl_u4, ref stringBuilder);
        ParseInt(dictionary, "skl_sp1", ref target.skl_sp1, ref stringBuilder);
        ParseInt(dictionary, "skl_sp2", ref target.skl_sp2, ref stringBuilder);
        ParseInt(dictionary, "skl_sp3", ref target.skl_sp3, ref stringBuilder);
        ParseInt(dictionary, "skl_sp4", ref target.skl_sp4, ref stringBuilder);
        ParseInt(dictionary, "attr1", ref target.attr1, ref stringBuilder);
        ParseInt(dictionary, "attr2", ref target.attr2, ref stringBuilder);
        ParseInt(dictionary, "attr3", ref target.attr3, ref stringBuilder);
        ParseInt(dictionary, "attr4", ref target.attr4, ref stringBuilder);
        ParseInt(dictionary, "attr5", ref target.attr5, ref stringBuilder);
        ParseInt(dictionary, "skl_omega", ref target.skl_omega, ref stringBuilder);
        ParseInt(dictionary, "skl_xomega", ref target.skl_xomega, ref stringBuilder);
        ParseInt(dictionary, "raid_hp", ref target.raid_hp, ref stringBuilder);
        ParseInt(dictionary, "raid_hp_max", ref target.raid_hp_max, ref stringBuilder);
    }

    /// <summary>
    /// Reads one enemy under stName into a new record, or appends "convert error " followed by
    /// stName.
    /// </summary>
    public static void ParseStruct_SSvEnemy(Dictionary<string, object> dictionary, string stName, ref SSvEnemy target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvEnemy();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvEnemy_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds the enemy array that waves read from their enemy key. A list of five enemies gives an
    /// array of five, filled in list order.
    /// </summary>
    public static void ParseStructArray_SSvEnemy(Dictionary<string, object> dictionary, string stName, ref SSvEnemy[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvEnemy[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvEnemy();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvEnemy_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Copies uid, damage and name into an existing attacker record. These are the entries of a
    /// raid boss's attacker list.
    /// </summary>
    private static void ParseStruct_SSvAttacker_Core(Dictionary<string, object> dictionary, ref SSvAttacker target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "uid", ref target.uid, ref stringBuilder);
        ParseInt(dictionary, "damage", ref target.damage, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
    }

    /// <summary>
    /// Reads one attacker under stName into a new record, or logs the missing key and keeps target.
    /// </summary>
    public static void ParseStruct_SSvAttacker(Dictionary<string, object> dictionary, string stName, ref SSvAttacker target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvAttacker();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvAttacker_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Turns the attacker list into an array sized to the list count, filling each slot through the
    /// core.
    /// </summary>
    public static void ParseStructArray_SSvAttacker(Dictionary<string, object> dictionary, string stName, ref SSvAttacker[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvAttacker[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvAttacker();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvAttacker_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Copies lv, hp, hp_max and boss_eneid into an existing record, all with the int reader.
    /// </summary>
    private static void ParseStruct_SSvBossParam_Core(Dictionary<string, object> dictionary, ref SSvBossParam target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "lv", ref target.lv, ref stringBuilder);
        ParseInt(dictionary, "hp", ref target.hp, ref stringBuilder);
        ParseInt(dictionary, "hp_max", ref target.hp_max, ref stringBuilder);
        ParseInt(dictionary, "boss_eneid", ref target.boss_eneid, ref stringBuilder);
    }

    /// <summary>
    /// Reads the single record a raid boss keeps under boss_param. A missing key leaves the raid
    /// boss's field as its new record started and appends one line.
    /// </summary>
    public static void ParseStruct_SSvBossParam(Dictionary<string, object> dictionary, string stName, ref SSvBossParam target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvBossParam();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvBossParam_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Reads a list of boss parameter records into an array, one new record per element.
    /// </summary>
    public static void ParseStructArray_SSvBossParam(Dictionary<string, object> dictionary, string stName, ref SSvBossParam[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvBossParam[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvBossParam();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvBossParam_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills a raid attack info record. type, bp and time go through the int reader, while atk and
    /// hp go through the float reader, unlike the int hp of an enemy record.
    /// </summary>
    private static void ParseStruct_SSvRaidAttackInfo_Core(Dictionary<string, object> dictionary, ref SSvRaidAttackInfo target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseInt(dictionary, "bp", ref target.bp, ref stringBuilder);
        ParseInt(dictionary, "time", ref target.time, ref stringBuilder);
        ParseFloat(dictionary, "atk", ref target.atk, ref stringBuilder);
        ParseFloat(dictionary, "hp", ref target.hp, ref stringBuilder);
    }

    /// <summary>
    /// Reads one attack info record under stName into a new instance, or logs the missing key.
    /// </summary>
    public static void ParseStruct_SSvRaidAttackInfo(Dictionary<string, object> dictionary, string stName, ref SSvRaidAttackInfo target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvRaidAttackInfo();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvRaidAttackInfo_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds the array that raid info reads from atk_info, one record per list element in order.
    /// </summary>
    public static void ParseStructArray_SSvRaidAttackInfo(Dictionary<string, object> dictionary, string stName, ref SSvRaidAttackInfo[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvRaidAttackInfo[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvRaidAttackInfo();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvRaidAttackInfo_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Fills a seiha unit. posi, limit and bonus go through the byte reader and the rest through
    /// the int reader, starting with posi. It has no p_chip_rank field, unlike the arena clear
    /// unit.
    /// </summary>
    private static void ParseStruct_SSvSeihaUnit_Core(Dictionary<string, object> dictionary, ref SSvSeihaUnit target, ref StringBuilder stringBuilder)
    {
        ParseByte(dictionary, "posi", ref target.posi, ref stringBuilder);
        ParseInt(dictionary, "bid", ref target.bid, ref stringBuilder);
        ParseInt(dictionary, "lv", ref target.lv, ref stringBuilder);
        ParseByte(dictionary, "limit", ref target.limit, ref stringBuilder);
        ParseInt(dictionary, "p_chip_bid", ref target.p_chip_bid, ref stringBuilder);
        ParseByte(dictionary, "bonus", ref target.bonus, ref stringBuilder);
        ParseInt(dictionary, "skl_omega", ref target.skl_omega, ref stringBuilder);
        ParseInt(dictionary, "skl_xomega", ref target.skl_xomega, ref stringBuilder);
        ParseInt(dictionary, "pc_personalize_id", ref target.pc_personalize_id, ref stringBuilder);
    }

    /// <summary>
    /// Reads one seiha unit under stName into a new record, or appends one error line and leaves
    /// target unchanged.
    /// </summary>
    public static void ParseStruct_SSvSeihaUnit(Dictionary<string, object> dictionary, string stName, ref SSvSeihaUnit target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvSeihaUnit();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvSeihaUnit_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds the unit array that seiha clear teams read from seiha_unit. A list of four units
    /// gives an array of length 4, with index ending at 4.
    /// </summary>
    public static void ParseStructArray_SSvSeihaUnit(Dictionary<string, object> dictionary, string stName, ref SSvSeihaUnit[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvSeihaUnit[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvSeihaUnit();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvSeihaUnit_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
}
