/*
 * Turns a tree of Dictionary<string, object> and List<object> values into arena record values.
 * Each record type has a private _Core method that copies named keys from one dictionary into the
 * target's fields through the class's ParseInt, ParseLong, ParseByte, ParseString and nested-type
 * parsers. Public wrappers look up one key in a parent dictionary and build a single value, an
 * array or a jagged array, passing every element through that Core method. A missing key never
 * throws: the wrapper appends a "convert error <key>" line to the shared StringBuilder and leaves
 * the caller's target as it was, so one builder collects the failures of a whole tree. Wrong value
 * shapes, such as a list where a dictionary is expected, do throw InvalidCastException.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public partial class ServerResponseParseHelper
{
    /// <summary>
    /// Fills one SSvArenaParty from its own dictionary, so the caller must already have stepped
    /// into the sub-dictionary. Here leader is read as a long, while the rival party reads the same
    /// key as an int. Nested records are handed to their own parsers with the same builder, so the
    /// tree is walked depth-first and any error lines come out in this call order.
    /// </summary>
    private static void ParseStruct_SSvArenaParty_Core(Dictionary<string, object> dictionary, ref SSvArenaParty target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "pt_no", ref target.pt_no, ref stringBuilder);
        ParseLong(dictionary, "leader", ref target.leader, ref stringBuilder);
        // The list under "unit" goes to the SSvUnit array parser, and the single "gunit" record
        // below goes to the SSvUnit single parser. The two keys are parsed independently, so
        // either can be absent without affecting the other.
        ParseStructArray_SSvUnit(dictionary, "unit", ref target.unit, ref stringBuilder);
        ParseStruct_SSvUnit(dictionary, "gunit", ref target.gunit, ref stringBuilder);
        ParseStruct_SSvCaptain(dictionary, "captain", ref target.captain, ref stringBuilder);
    }

    /// <summary>
    /// Reads the record stored under stName in a parent dictionary. For example, with stName
    /// "party" and a parent {"party": {"pt_no": 1, ...}}, the inner dictionary is passed to the
    /// Core method and the result is written back through the ref parameter.
    /// </summary>
    public static void ParseStruct_SSvArenaParty(Dictionary<string, object> dictionary, string stName, ref SSvArenaParty target, ref StringBuilder stringBuilder)
    {
        // The presence check is the only validation done here; a present key whose value is null
        // or of another type is not caught at this point.
        if (dictionary.ContainsKey(stName))
        {
            // The fresh value is assigned before any field is read, so the result does not start
            // from whatever the caller's variable held; any field a helper leaves untouched keeps
            // the new value's default.
            target = new SSvArenaParty();
            // A direct cast: if the value is a list or a scalar, it throws InvalidCastException
            // and no error line is appended.
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvArenaParty_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            // This is the missing-key path. With stName "party" the builder gains the line
            // "convert error party", target is not assigned at all, and control returns normally
            // so the caller can go on parsing its other keys.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds an array with one element per entry of the list stored under stName, kept in list
    /// order. For example, a list of three dictionaries yields an array of length 3, with element i
    /// filled from list entry i.
    /// </summary>
    public static void ParseStructArray_SSvArenaParty(Dictionary<string, object> dictionary, string stName, ref SSvArenaParty[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            // An empty list gives a zero-length array and the loop body never runs. A null value
            // casts to null, and list.Count then throws NullReferenceException.
            List<object> list = (List<object>)dictionary[stName];
            // The caller's previous array is replaced at once, before any element is parsed. Since
            // target is a ref parameter, the caller already sees the new array if a later element
            // throws.
            target = new SSvArenaParty[list.Count];
            // foreach supplies no position, so this counter keeps each parsed entry in step with
            // its array slot.
            int index = 0;
            foreach (object o in list)
            {
                // The slot gets a fresh value before its address is passed by ref, so the Core
                // method writes straight into the array element rather than into a copy.
                target[index] = new SSvArenaParty();
                // Each list entry must itself be a dictionary. If entry k is not, the cast throws
                // after entries 0 to k-1 are filled, leaving the caller with a partly filled array
                // whose remaining slots hold default values.
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvArenaParty_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds a jagged array from a list of lists, and each inner array gets its own length. For
    /// example, [[a, b], [c]] yields target.Length 2, target[0].Length 2 and target[1].Length 1,
    /// with a, b and c each parsed by the Core method.
    /// </summary>
    public static void ParseStructArrayArray_SSvArenaParty(Dictionary<string, object> dictionary, string stName, ref SSvArenaParty[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaParty[list.Count][];
            int index = 0;
            // The typed loop variable makes foreach cast every outer entry to List<object>. A
            // dictionary or scalar at the outer level throws InvalidCastException here, and so
            // does a null entry once innerList.Count is read.
            foreach (List<object> innerList in list)
            {
                // Inner arrays are sized from each inner list alone, so rows need not match; an
                // empty inner list produces a zero-length row.
                target[index] = new SSvArenaParty[innerList.Count];
                // The inner counter restarts at zero for every row, while index moves on only
                // after a whole row is done.
                int innerIndex = 0;
                foreach (object o in innerList)
                {
                    target[index][innerIndex] = new SSvArenaParty();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                    ParseStruct_SSvArenaParty_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
                    ++innerIndex;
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
    /// Fills one SSvArenaRivalParty. It shares unit, gunit and captain with SSvArenaParty but reads
    /// leader as an int rather than a long, and also reads posi and img. The two Core methods are
    /// separate, so a key change made in one does not reach the other.
    /// </summary>
    private static void ParseStruct_SSvArenaRivalParty_Core(Dictionary<string, object> dictionary, ref SSvArenaRivalParty target, ref StringBuilder stringBuilder)
    {
        // Parsed with ParseInt, so the target field must be the int overload's type; switching it
        // to long also means switching to ParseLong.
        ParseInt(dictionary, "leader", ref target.leader, ref stringBuilder);
        ParseInt(dictionary, "posi", ref target.posi, ref stringBuilder);
        ParseStructArray_SSvUnit(dictionary, "unit", ref target.unit, ref stringBuilder);
        ParseStruct_SSvUnit(dictionary, "gunit", ref target.gunit, ref stringBuilder);
        ParseInt(dictionary, "img", ref target.img, ref stringBuilder);
        ParseStruct_SSvCaptain(dictionary, "captain", ref target.captain, ref stringBuilder);
    }

    /// <summary>
    /// This wrapper follows the same missing-key rule: it either replaces target with a freshly
    /// parsed record or appends "convert error " plus stName and leaves target alone.
    /// </summary>
    public static void ParseStruct_SSvArenaRivalParty(Dictionary<string, object> dictionary, string stName, ref SSvArenaRivalParty target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvArenaRivalParty();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvArenaRivalParty_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// One SSvArenaRivalParty is produced per list entry. A present key whose list is empty yields
    /// an empty array rather than an error line.
    /// </summary>
    public static void ParseStructArray_SSvArenaRivalParty(Dictionary<string, object> dictionary, string stName, ref SSvArenaRivalParty[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaRivalParty[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvArenaRivalParty();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvArenaRivalParty_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// The jagged form for rival parties. An outer list [[], [p]] gives a row of length 0 followed
    /// by a row of length 1.
    /// </summary>
    public static void ParseStructArrayArray_SSvArenaRivalParty(Dictionary<string, object> dictionary, string stName, ref SSvArenaRivalParty[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaRivalParty[list.Count][];
            int index = 0;
            foreach (List<object> innerList in list)
            {
                target[index] = new SSvArenaRivalParty[innerList.Count];
                int innerIndex = 0;
                foreach (object o in innerList)
                {
                    target[index][innerIndex] = new SSvArenaRivalParty();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                    ParseStruct_SSvArenaRivalParty_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
                    ++innerIndex;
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
    /// Fills one SSvArenaUnit from two keys: posi through ParseByte and uid through ParseLong. Its
    /// key set matches SSvArenaSupport, yet the two types keep separate Core methods.
    /// </summary>
    private static void ParseStruct_SSvArenaUnit_Core(Dictionary<string, object> dictionary, ref SSvArenaUnit target, ref StringBuilder stringBuilder)
    {
        ParseByte(dictionary, "posi", ref target.posi, ref stringBuilder);
        ParseLong(dictionary, "uid", ref target.uid, ref stringBuilder);
    }

    /// <summary>
    /// Used when a single unit record sits under stName; a missing key leaves the caller's value as
    /// it was and logs one line.
    /// </summary>
    public static void ParseStruct_SSvArenaUnit(Dictionary<string, object> dictionary, string stName, ref SSvArenaUnit target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvArenaUnit();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvArenaUnit_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// The array and the element slots are allocated in this method, so the caller may pass in a
    /// null or a stale array.
    /// </summary>
    public static void ParseStructArray_SSvArenaUnit(Dictionary<string, object> dictionary, string stName, ref SSvArenaUnit[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaUnit[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvArenaUnit();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvArenaUnit_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Both the outer and the inner lists must be List&lt;object&gt; instances, not other list
    /// types, or the casts throw.
    /// </summary>
    public static void ParseStructArrayArray_SSvArenaUnit(Dictionary<string, object> dictionary, string stName, ref SSvArenaUnit[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaUnit[list.Count][];
            int index = 0;
            foreach (List<object> innerList in list)
            {
                target[index] = new SSvArenaUnit[innerList.Count];
                int innerIndex = 0;
                foreach (object o in innerList)
                {
                    target[index][innerIndex] = new SSvArenaUnit();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                    ParseStruct_SSvArenaUnit_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
                    ++innerIndex;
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
    /// The captain record carries only uid, read as a long; any other key in its dictionary is
    /// ignored.
    /// </summary>
    private static void ParseStruct_SSvArenaCaptain_Core(Dictionary<string, object> dictionary, ref SSvArenaCaptain target, ref StringBuilder stringBuilder)
    {
        ParseLong(dictionary, "uid", ref target.uid, ref stringBuilder);
    }

    /// <summary>
    /// When the key is present, the target is reset and uid is filled from the sub-dictionary.
    /// </summary>
    public static void ParseStruct_SSvArenaCaptain(Dictionary<string, object> dictionary, string stName, ref SSvArenaCaptain target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvArenaCaptain();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvArenaCaptain_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Captains under stName become an array in list order.
    /// </summary>
    public static void ParseStructArray_SSvArenaCaptain(Dictionary<string, object> dictionary, string stName, ref SSvArenaCaptain[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaCaptain[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvArenaCaptain();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvArenaCaptain_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// A list of captain lists becomes a jagged array, one row per inner list.
    /// </summary>
    public static void ParseStructArrayArray_SSvArenaCaptain(Dictionary<string, object> dictionary, string stName, ref SSvArenaCaptain[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaCaptain[list.Count][];
            int index = 0;
            foreach (List<object> innerList in list)
            {
                target[index] = new SSvArenaCaptain[innerList.Count];
                int innerIndex = 0;
                foreach (object o in innerList)
                {
                    target[index][innerIndex] = new SSvArenaCaptain();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                    ParseStruct_SSvArenaCaptain_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
                    ++innerIndex;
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
    /// Reads posi as a byte and uid as a long, the same keys and widths as SSvArenaUnit but written
    /// into an SSvArenaSupport.
    /// </summary>
    private static void ParseStruct_SSvArenaSupport_Core(Dictionary<string, object> dictionary, ref SSvArenaSupport target, ref StringBuilder stringBuilder)
    {
        ParseByte(dictionary, "posi", ref target.posi, ref stringBuilder);
        ParseLong(dictionary, "uid", ref target.uid, ref stringBuilder);
    }

    /// <summary>
    /// A missing stName logs "convert error " plus stName and keeps the old target.
    /// </summary>
    public static void ParseStruct_SSvArenaSupport(Dictionary<string, object> dictionary, string stName, ref SSvArenaSupport target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvArenaSupport();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvArenaSupport_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Each list entry must be a dictionary of posi and uid.
    /// </summary>
    public static void ParseStructArray_SSvArenaSupport(Dictionary<string, object> dictionary, string stName, ref SSvArenaSupport[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaSupport[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvArenaSupport();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvArenaSupport_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Rows come from inner lists; a failing cast midway leaves earlier rows built and later rows
    /// null.
    /// </summary>
    public static void ParseStructArrayArray_SSvArenaSupport(Dictionary<string, object> dictionary, string stName, ref SSvArenaSupport[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaSupport[list.Count][];
            int index = 0;
            foreach (List<object> innerList in list)
            {
                target[index] = new SSvArenaSupport[innerList.Count];
                int innerIndex = 0;
                foreach (object o in innerList)
                {
                    target[index][innerIndex] = new SSvArenaSupport();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                    ParseStruct_SSvArenaSupport_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
                    ++innerIndex;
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
    /// Fills one SSvArenaMatchList from thirteen int keys, one string key (name) and an emblem
    /// list. The scalar helpers each get their key independently, so their relative order only
    /// affects the order of any lines they append.
    /// </summary>
    private static void ParseStruct_SSvArenaMatchList_Core(Dictionary<string, object> dictionary, ref SSvArenaMatchList target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
        ParseInt(dictionary, "enemy_type", ref target.enemy_type, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "leader_bid", ref target.leader_bid, ref stringBuilder);
        ParseInt(dictionary, "pc_bid", ref target.pc_bid, ref stringBuilder);
        ParseInt(dictionary, "pc_personalize_id", ref target.pc_personalize_id, ref stringBuilder);
        ParseInt(dictionary, "lb", ref target.lb, ref stringBuilder);
        ParseInt(dictionary, "fcb", ref target.fcb, ref stringBuilder);
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseInt(dictionary, "win_pt", ref target.win_pt, ref stringBuilder);
        ParseInt(dictionary, "pt", ref target.pt, ref stringBuilder);
        ParseInt(dictionary, "result", ref target.result, ref stringBuilder);
        ParseInt(dictionary, "skl_omega", ref target.skl_omega, ref stringBuilder);
        ParseInt(dictionary, "skl_xomega", ref target.skl_xomega, ref stringBuilder);
        // The "emblem" list goes to the SSvEmblemList array parser, which is given the same
        // builder as the scalar fields.
        ParseStructArray_SSvEmblemList(dictionary, "emblem", ref target.emblem, ref stringBuilder);
    }

    /// <summary>
    /// Replaces target with one parsed match entry taken from the dictionary under stName.
    /// </summary>
    public static void ParseStruct_SSvArenaMatchList(Dictionary<string, object> dictionary, string stName, ref SSvArenaMatchList target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvArenaMatchList();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvArenaMatchList_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Turns a list of match dictionaries into an array of the same length and order.
    /// </summary>
    public static void ParseStructArray_SSvArenaMatchList(Dictionary<string, object> dictionary, string stName, ref SSvArenaMatchList[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaMatchList[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvArenaMatchList();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvArenaMatchList_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Rows of match entries are built independently; the outer array length equals the outer list
    /// count.
    /// </summary>
    public static void ParseStructArrayArray_SSvArenaMatchList(Dictionary<string, object> dictionary, string stName, ref SSvArenaMatchList[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaMatchList[list.Count][];
            int index = 0;
            foreach (List<object> innerList in list)
            {
                target[index] = new SSvArenaMatchList[innerList.Count];
                int innerIndex = 0;
                foreach (object o in innerList)
                {
                    target[index][innerIndex] = new SSvArenaMatchList();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                    ParseStruct_SSvArenaMatchList_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
                    ++innerIndex;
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
    /// Fills one SSvArenaRivalList: eight int keys, name as a string and time as a long. No nested
    /// records are read, so no other parser is reached from here.
    /// </summary>
    private static void ParseStruct_SSvArenaRivalList_Core(Dictionary<string, object> dictionary, ref SSvArenaRivalList target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "team_id", ref target.team_id, ref stringBuilder);
        ParseInt(dictionary, "priority", ref target.priority, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "leader_bid", ref target.leader_bid, ref stringBuilder);
        ParseInt(dictionary, "img", ref target.img, ref stringBuilder);
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseInt(dictionary, "pt", ref target.pt, ref stringBuilder);
        ParseInt(dictionary, "fr", ref target.fr, ref stringBuilder);
        ParseInt(dictionary, "result", ref target.result, ref stringBuilder);
        // time is the only wide field in this record; it goes through ParseLong while the other
        // numbers use ParseInt.
        ParseLong(dictionary, "time", ref target.time, ref stringBuilder);
    }

    /// <summary>
    /// Follows the shared wrapper rule: either a fresh parsed record or one error line.
    /// </summary>
    public static void ParseStruct_SSvArenaRivalList(Dictionary<string, object> dictionary, string stName, ref SSvArenaRivalList target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvArenaRivalList();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvArenaRivalList_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// A three-entry list gives a three-element array, with entry 0 in slot 0.
    /// </summary>
    public static void ParseStructArray_SSvArenaRivalList(Dictionary<string, object> dictionary, string stName, ref SSvArenaRivalList[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaRivalList[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvArenaRivalList();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvArenaRivalList_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Each inner list becomes its own row, sized by that list alone.
    /// </summary>
    public static void ParseStructArrayArray_SSvArenaRivalList(Dictionary<string, object> dictionary, string stName, ref SSvArenaRivalList[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaRivalList[list.Count][];
            int index = 0;
            foreach (List<object> innerList in list)
            {
                target[index] = new SSvArenaRivalList[innerList.Count];
                int innerIndex = 0;
                foreach (object o in innerList)
                {
                    target[index][innerIndex] = new SSvArenaRivalList();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                    ParseStruct_SSvArenaRivalList_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
                    ++innerIndex;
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
    /// Fills one SSvArenaRankingList. It overlaps MatchList on name, pc_bid, pc_personalize_id, lb,
    /// fcb, rank, pt, skl_omega, skl_xomega and emblem, but reads uid as an int, adds l_bid, rk and
    /// the long l_uid, and has no user_id, enemy_type, win_pt or result.
    /// </summary>
    private static void ParseStruct_SSvArenaRankingList_Core(Dictionary<string, object> dictionary, ref SSvArenaRankingList target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "uid", ref target.uid, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseInt(dictionary, "l_bid", ref target.l_bid, ref stringBuilder);
        ParseLong(dictionary, "l_uid", ref target.l_uid, ref stringBuilder);
        ParseInt(dictionary, "pt", ref target.pt, ref stringBuilder);
        ParseInt(dictionary, "rk", ref target.rk, ref stringBuilder);
        ParseInt(dictionary, "pc_bid", ref target.pc_bid, ref stringBuilder);
        ParseInt(dictionary, "pc_personalize_id", ref target.pc_personalize_id, ref stringBuilder);
        ParseInt(dictionary, "lb", ref target.lb, ref stringBuilder);
        ParseInt(dictionary, "fcb", ref target.fcb, ref stringBuilder);
        ParseInt(dictionary, "skl_omega", ref target.skl_omega, ref stringBuilder);
        ParseInt(dictionary, "skl_xomega", ref target.skl_xomega, ref stringBuilder);
        // The emblem entries are parsed by the SSvEmblemList array parser, just as for match
        // entries.
        ParseStructArray_SSvEmblemList(dictionary, "emblem", ref target.emblem, ref stringBuilder);
    }

    /// <summary>
    /// Reads a single ranking entry stored under stName.
    /// </summary>
    public static void ParseStruct_SSvArenaRankingList(Dictionary<string, object> dictionary, string stName, ref SSvArenaRankingList target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvArenaRankingList();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvArenaRankingList_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Ranking entries keep their list order in the array, since the slot index follows the
    /// enumeration order.
    /// </summary>
    public static void ParseStructArray_SSvArenaRankingList(Dictionary<string, object> dictionary, string stName, ref SSvArenaRankingList[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaRankingList[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvArenaRankingList();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvArenaRankingList_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// The jagged variant for ranking entries; an empty outer list gives an empty outer array.
    /// </summary>
    public static void ParseStructArrayArray_SSvArenaRankingList(Dictionary<string, object> dictionary, string stName, ref SSvArenaRankingList[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaRankingList[list.Count][];
            int index = 0;
            foreach (List<object> innerList in list)
            {
                target[index] = new SSvArenaRankingList[innerList.Count];
                int innerIndex = 0;
                foreach (object o in innerList)
                {
                    target[index][innerIndex] = new SSvArenaRankingList();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                    ParseStruct_SSvArenaRankingList_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
                    ++innerIndex;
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
    /// Fills one SSvArenaMedalList: eleven int keys, two string keys (name and publicity) and limit
    /// as a long. All values are scalars, so no nested parser is called.
    /// </summary>
    private static void ParseStruct_SSvArenaMedalList_Core(Dictionary<string, object> dictionary, ref SSvArenaMedalList target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "base_id", ref target.base_id, ref stringBuilder);
        ParseInt(dictionary, "group_id", ref target.group_id, ref stringBuilder);
        ParseInt(dictionary, "item_type", ref target.item_type, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
        ParseInt(dictionary, "medal_num", ref target.medal_num, ref stringBuilder);
        ParseLong(dictionary, "limit", ref target.limit, ref stringBuilder);
        ParseInt(dictionary, "remain", ref target.remain, ref stringBuilder);
        ParseString(dictionary, "publicity", ref target.publicity, ref stringBuilder);
        ParseInt(dictionary, "sgid", ref target.sgid, ref stringBuilder);
        ParseInt(dictionary, "sg_cnt", ref target.sg_cnt, ref stringBuilder);
        ParseInt(dictionary, "sg_now", ref target.sg_now, ref stringBuilder);
        ParseInt(dictionary, "sort", ref target.sort, ref stringBuilder);
    }

    /// <summary>
    /// A present key gives a new medal record filled from the sub-dictionary under stName.
    /// </summary>
    public static void ParseStruct_SSvArenaMedalList(Dictionary<string, object> dictionary, string stName, ref SSvArenaMedalList target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvArenaMedalList();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvArenaMedalList_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Medal dictionaries become array elements in list order; a non-dictionary entry stops the
    /// loop with an exception.
    /// </summary>
    public static void ParseStructArray_SSvArenaMedalList(Dictionary<string, object> dictionary, string stName, ref SSvArenaMedalList[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaMedalList[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvArenaMedalList();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvArenaMedalList_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Rows of medal records; each row's length matches its inner list.
    /// </summary>
    public static void ParseStructArrayArray_SSvArenaMedalList(Dictionary<string, object> dictionary, string stName, ref SSvArenaMedalList[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaMedalList[list.Count][];
            int index = 0;
            foreach (List<object> innerList in list)
            {
                target[index] = new SSvArenaMedalList[innerList.Count];
                int innerIndex = 0;
                foreach (object o in innerList)
                {
                    target[index][innerIndex] = new SSvArenaMedalList();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                    ParseStruct_SSvArenaMedalList_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
                    ++innerIndex;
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
    /// Fills one SSvArenaRewardList from three int keys and the msg string. The list under pp_list
    /// is handed to the SSvArenaRewardPrize array parser, which receives the same builder.
    /// </summary>
    private static void ParseStruct_SSvArenaRewardList_Core(Dictionary<string, object> dictionary, ref SSvArenaRewardList target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "arena_rank", ref target.arena_rank, ref stringBuilder);
        ParseInt(dictionary, "ranking", ref target.ranking, ref stringBuilder);
        ParseInt(dictionary, "win_pt", ref target.win_pt, ref stringBuilder);
        ParseString(dictionary, "msg", ref target.msg, ref stringBuilder);
        ParseStructArray_SSvArenaRewardPrize(dictionary, "pp_list", ref target.pp_list, ref stringBuilder);
    }

    /// <summary>
    /// Reads one reward record under stName, or logs its absence and keeps the old target.
    /// </summary>
    public static void ParseStruct_SSvArenaRewardList(Dictionary<string, object> dictionary, string stName, ref SSvArenaRewardList target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvArenaRewardList();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvArenaRewardList_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds one reward record per list entry. Each element's pp_list is parsed inside that
    /// element's Core call, before the next element starts.
    /// </summary>
    public static void ParseStructArray_SSvArenaRewardList(Dictionary<string, object> dictionary, string stName, ref SSvArenaRewardList[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvArenaRewardList[list.Count];
            int index = 0;
            foreach (object o in list)
            {
                target[index] = new SSvArenaRewardList();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)o;
                ParseStruct_SSvArenaRewardList_Core(subDictionary, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
}
