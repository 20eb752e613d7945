/*
 * Turns dictionary trees from a decoded server response into gacha, card, item, ring and
 * bonus-group records. Each record type has a private Core method that reads that record's keys
 * through the shared ParseInt, ParseString, ParseLong and array helpers. Public wrappers look up a
 * named key and fill either one record, an array or an array of arrays, calling Core for every
 * element. A missing key leaves the target untouched and appends "convert error " plus the key to
 * the StringBuilder, which is passed down through every nested call so one builder gathers every
 * report from a whole response.
 */
using System.Collections.Generic;
using System.Text;

public partial class ServerResponseParseHelper
{
    #region SSvGachaList
    /// <summary>
    /// Fills one gacha entry from an already-unwrapped dictionary by reading each key in turn; the
    /// caller has already created target. Every field is passed by ref, and a ref argument must
    /// match the parameter type exactly, so changing a field's type here also means switching the
    /// helper (for example from ParseInt to ParseLong). The order of the calls sets the order in
    /// which any messages reach stringBuilder.
    /// </summary>
    private static void ParseStruct_SSvGachaList_Core(Dictionary<string, object> dictionary, ref SSvGachaList target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseString(dictionary, "image", ref target.image, ref stringBuilder);
        ParseInt(dictionary, "pri1", ref target.pri1, ref stringBuilder);
        ParseInt(dictionary, "pri2", ref target.pri2, ref stringBuilder);
        ParseInt(dictionary, "g1_type", ref target.g1_type, ref stringBuilder);
        ParseInt(dictionary, "g1_id", ref target.g1_id, ref stringBuilder);
        ParseInt(dictionary, "g1_num", ref target.g1_num, ref stringBuilder);
        ParseInt(dictionary, "g1_dis_pt", ref target.g1_dis_pt, ref stringBuilder);
        ParseInt(dictionary, "g1_dis_cnt", ref target.g1_dis_cnt, ref stringBuilder);
        ParseInt(dictionary, "g2_type", ref target.g2_type, ref stringBuilder);
        ParseInt(dictionary, "g2_id", ref target.g2_id, ref stringBuilder);
        ParseInt(dictionary, "g2_num", ref target.g2_num, ref stringBuilder);
        ParseInt(dictionary, "g2_dis_pt", ref target.g2_dis_pt, ref stringBuilder);
        ParseInt(dictionary, "g2_dis_cnt", ref target.g2_dis_cnt, ref stringBuilder);
        ParseInt(dictionary, "card_num", ref target.card_num, ref stringBuilder);
        // start and end, like r_time further down, are read with ParseLong, while the neighbouring
        // numbers use ParseInt.
        ParseLong(dictionary, "start", ref target.start, ref stringBuilder);
        ParseLong(dictionary, "end", ref target.end, ref stringBuilder);
        ParseInt(dictionary, "end_disp", ref target.end_disp, ref stringBuilder);
        ParseInt(dictionary, "ggid", ref target.ggid, ref stringBuilder);
        ParseInt(dictionary, "omake_cnt", ref target.omake_cnt, ref stringBuilder);
        ParseString(dictionary, "omake_cnt_desc", ref target.omake_cnt_desc, ref stringBuilder);
        ParseInt(dictionary, "omake_rate", ref target.omake_rate, ref stringBuilder);
        ParseInt(dictionary, "omake_rate_cnt", ref target.omake_rate_cnt, ref stringBuilder);
        ParseString(dictionary, "omake_rate_desc", ref target.omake_rate_desc, ref stringBuilder);
        ParseInt(dictionary, "omake_limit", ref target.omake_limit, ref stringBuilder);
        // Both bonus lists are nested arrays parsed with the SSvOmakeGroup array wrapper defined
        // at the end of this class. Each group in turn parses its own "prize" array, so a single
        // gacha entry can go three levels deep. A missing list adds a line such as "convert error
        // omake_list_cnt" to the same builder, and the remaining fields are still read.
        ParseStructArray_SSvOmakeGroup(dictionary, "omake_list_cnt", ref target.omake_list_cnt, ref stringBuilder);
        ParseStructArray_SSvOmakeGroup(dictionary, "omake_list_rate", ref target.omake_list_rate, ref stringBuilder);
        ParseInt(dictionary, "sgid", ref target.sgid, ref stringBuilder);
        ParseInt(dictionary, "sg_cnt", ref target.sg_cnt, ref stringBuilder);
        ParseInt(dictionary, "sg_now", ref target.sg_now, ref stringBuilder);
        ParseInt(dictionary, "disp", ref target.disp, ref stringBuilder);
        ParseInt(dictionary, "limit_cnt", ref target.limit_cnt, ref stringBuilder);
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseLong(dictionary, "r_time", ref target.r_time, ref stringBuilder);
        ParseInt(dictionary, "nd", ref target.nd, ref stringBuilder);
        ParseInt(dictionary, "prob", ref target.prob, ref stringBuilder);
    }

    /// <summary>
    /// Reads the record stored under stName as a nested dictionary. If stName is present, it
    /// replaces target with a fresh instance and fills that instance. If stName is absent, target
    /// keeps whatever the caller passed in.
    /// </summary>
    public static void ParseStruct_SSvGachaList(Dictionary<string, object> dictionary, string stName, ref SSvGachaList target, ref StringBuilder stringBuilder)
    {
        // Only the presence of the key is checked. A present key whose value is not a dictionary
        // still reaches the cast below and throws InvalidCastException.
        if (dictionary.ContainsKey(stName))
        {
            // Starting from a new instance means fields that Core does not set come from the fresh
            // object, not from whatever the caller's variable held before.
            target = new SSvGachaList();
            // The value is expected to be a Dictionary<string, object> as produced by the response
            // decoder; the explicit cast enforces that at run time.
            Dictionary<string, object> element = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGachaList_Core(element, ref target, ref stringBuilder);
        }
        else
        {
            // The only failure report for a missing key. Nothing is thrown, so callers must
            // inspect stringBuilder to know whether the parse was complete.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds an array with one entry per element of the list stored under stName, keeping the list
    /// order. An empty list gives a zero-length array with no error line.
    /// </summary>
    public static void ParseStructArray_SSvGachaList(Dictionary<string, object> dictionary, string stName, ref SSvGachaList[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            // The value must be a List<object>; any other type throws at this cast before target
            // is touched.
            List<object> elementArray = (List<object>)dictionary[stName];

            // target is reassigned here, before any element is parsed. If a later element fails
            // its cast, the caller is left holding this new array with only the earlier slots
            // filled.
            target = new SSvGachaList[elementArray.Count];
            int index = 0;
            foreach (object element in elementArray)
            {
                // Each slot gets its own new instance before Core runs, so Core always writes into
                // a created object.
                target[index] = new SSvGachaList();

                Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                // Passing target[index] by ref hands Core the array slot itself, so the fields it
                // writes land in the stored element rather than in a copy.
                ParseStruct_SSvGachaList_Core(elementItem, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Same as the array wrapper, but the value under stName is a list of lists, giving a jagged
    /// array. For example, inner lists of sizes 2, 0 and 1 produce three rows of lengths 2, 0 and
    /// 1.
    /// </summary>
    public static void ParseStructArrayArray_SSvGachaList(Dictionary<string, object> dictionary, string stName, ref SSvGachaList[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> elementArrayArray = (List<object>)dictionary[stName];

            target = new SSvGachaList[elementArrayArray.Count][];
            int indexArray = 0;
            // Declaring the loop variable as List<object> makes foreach cast each outer element.
            // An inner value that is not a list throws InvalidCastException at that row.
            foreach (List<object> elementArray in elementArrayArray)
            {
                // Each row is sized from its own inner list, so rows may differ in length, and an
                // empty inner list becomes a zero-length row.
                target[indexArray] = new SSvGachaList[elementArray.Count];

                // The item index restarts at zero for every row, while indexArray carries on
                // across rows.
                int indexItem = 0;
                foreach (object element in elementArray)
                {
                    target[indexArray][indexItem] = new SSvGachaList();

                    Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                    ParseStruct_SSvGachaList_Core(elementItem, ref target[indexArray][indexItem], ref stringBuilder);
                    ++indexItem;
                }

                // Advancing the row index only after the inner loop keeps indexArray equal to the
                // row being filled.
                ++indexArray;
            }
        }
        else
        {
            // Reported only when the outer key is missing; malformed rows or elements throw
            // instead of adding a line here.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    #endregion

    #region SSvGachaCntList
    /// <summary>
    /// A two-field record holding an id and a count, both read as ints. It is filled through the
    /// same three wrappers as the other records in this class.
    /// </summary>
    private static void ParseStruct_SSvGachaCntList_Core(Dictionary<string, object> dictionary, ref SSvGachaCntList target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "cnt", ref target.cnt, ref stringBuilder);
    }

    /// <summary>
    /// Single-record wrapper: a fresh instance is created and filled when stName exists; otherwise
    /// one error line is added and target is left unchanged.
    /// </summary>
    public static void ParseStruct_SSvGachaCntList(Dictionary<string, object> dictionary, string stName, ref SSvGachaCntList target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvGachaCntList();
            Dictionary<string, object> element = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGachaCntList_Core(element, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// One fresh record per list element, in list order; the array is allocated before the first
    /// element is parsed.
    /// </summary>
    public static void ParseStructArray_SSvGachaCntList(Dictionary<string, object> dictionary, string stName, ref SSvGachaCntList[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> elementArray = (List<object>)dictionary[stName];

            target = new SSvGachaCntList[elementArray.Count];
            int index = 0;
            foreach (object element in elementArray)
            {
                target[index] = new SSvGachaCntList();

                Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                ParseStruct_SSvGachaCntList_Core(elementItem, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged form; each row's length follows its own inner list, and the row and item indices
    /// advance independently.
    /// </summary>
    public static void ParseStructArrayArray_SSvGachaCntList(Dictionary<string, object> dictionary, string stName, ref SSvGachaCntList[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> elementArrayArray = (List<object>)dictionary[stName];

            target = new SSvGachaCntList[elementArrayArray.Count][];
            int indexArray = 0;
            foreach (List<object> elementArray in elementArrayArray)
            {
                target[indexArray] = new SSvGachaCntList[elementArray.Count];

                int indexItem = 0;
                foreach (object element in elementArray)
                {
                    target[indexArray][indexItem] = new SSvGachaCntList();

                    Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                    ParseStruct_SSvGachaCntList_Core(elementItem, ref target[indexArray][indexItem], ref stringBuilder);
                    ++indexItem;
                }

                ++indexArray;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    #endregion

    #region SSvGachaPickup
    /// <summary>
    /// Reads six keys; "type" and "str" are simple scalars alongside the numeric ids and the count.
    /// </summary>
    private static void ParseStruct_SSvGachaPickup_Core(Dictionary<string, object> dictionary, ref SSvGachaPickup target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "gid", ref target.gid, ref stringBuilder);
        ParseInt(dictionary, "prize_type", ref target.prize_type, ref stringBuilder);
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseInt(dictionary, "bid", ref target.bid, ref stringBuilder);
        ParseInt(dictionary, "cnt", ref target.cnt, ref stringBuilder);
        ParseString(dictionary, "str", ref target.str, ref stringBuilder);
    }

    /// <summary>
    /// Fills target from the nested dictionary under stName, or reports the key as missing and
    /// leaves target unchanged.
    /// </summary>
    public static void ParseStruct_SSvGachaPickup(Dictionary<string, object> dictionary, string stName, ref SSvGachaPickup target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvGachaPickup();
            Dictionary<string, object> element = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGachaPickup_Core(element, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Array wrapper: the length comes from the list count, and every slot is newly created and
    /// then filled by reference.
    /// </summary>
    public static void ParseStructArray_SSvGachaPickup(Dictionary<string, object> dictionary, string stName, ref SSvGachaPickup[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> elementArray = (List<object>)dictionary[stName];

            target = new SSvGachaPickup[elementArray.Count];
            int index = 0;
            foreach (object element in elementArray)
            {
                target[index] = new SSvGachaPickup();

                Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                ParseStruct_SSvGachaPickup_Core(elementItem, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// A list of lists becomes SSvGachaPickup[][]; any element that is not a dictionary, or any row
    /// that is not a list, throws InvalidCastException.
    /// </summary>
    public static void ParseStructArrayArray_SSvGachaPickup(Dictionary<string, object> dictionary, string stName, ref SSvGachaPickup[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> elementArrayArray = (List<object>)dictionary[stName];

            target = new SSvGachaPickup[elementArrayArray.Count][];
            int indexArray = 0;
            foreach (List<object> elementArray in elementArrayArray)
            {
                target[indexArray] = new SSvGachaPickup[elementArray.Count];

                int indexItem = 0;
                foreach (object element in elementArray)
                {
                    target[indexArray][indexItem] = new SSvGachaPickup();

                    Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                    ParseStruct_SSvGachaPickup_Core(elementItem, ref target[indexArray][indexItem], ref stringBuilder);
                    ++indexItem;
                }

                ++indexArray;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    #endregion

    #region SSvGachaSakabaList
    /// <summary>
    /// Besides its id and name, this record carries an int array, so one entry can hold several
    /// ids.
    /// </summary>
    private static void ParseStruct_SSvGachaSakabaList_Core(Dictionary<string, object> dictionary, ref SSvGachaSakabaList target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        // The ids array is parsed by the shared ParseIntArray helper into target.ids, which
        // receives whatever array that helper builds.
        ParseIntArray(dictionary, "ids", ref target.ids, ref stringBuilder);
    }

    /// <summary>
    /// Creates and fills one record when stName exists; otherwise appends "convert error " plus
    /// stName.
    /// </summary>
    public static void ParseStruct_SSvGachaSakabaList(Dictionary<string, object> dictionary, string stName, ref SSvGachaSakabaList target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvGachaSakabaList();
            Dictionary<string, object> element = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGachaSakabaList_Core(element, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Allocates one slot per list element and fills each through
    /// ParseStruct_SSvGachaSakabaList_Core by reference.
    /// </summary>
    public static void ParseStructArray_SSvGachaSakabaList(Dictionary<string, object> dictionary, string stName, ref SSvGachaSakabaList[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> elementArray = (List<object>)dictionary[stName];

            target = new SSvGachaSakabaList[elementArray.Count];
            int index = 0;
            foreach (object element in elementArray)
            {
                target[index] = new SSvGachaSakabaList();

                Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                ParseStruct_SSvGachaSakabaList_Core(elementItem, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Nested-list variant; each inner list becomes one row of the jagged result.
    /// </summary>
    public static void ParseStructArrayArray_SSvGachaSakabaList(Dictionary<string, object> dictionary, string stName, ref SSvGachaSakabaList[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> elementArrayArray = (List<object>)dictionary[stName];

            target = new SSvGachaSakabaList[elementArrayArray.Count][];
            int indexArray = 0;
            foreach (List<object> elementArray in elementArrayArray)
            {
                target[indexArray] = new SSvGachaSakabaList[elementArray.Count];

                int indexItem = 0;
                foreach (object element in elementArray)
                {
                    target[indexArray][indexItem] = new SSvGachaSakabaList();

                    Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                    ParseStruct_SSvGachaSakabaList_Core(elementItem, ref target[indexArray][indexItem], ref stringBuilder);
                    ++indexItem;
                }

                ++indexArray;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    #endregion

    #region SSvGachaCommentList
    /// <summary>
    /// Two fields: a ggid and its text. The ggid key has the same name as the one read in the gacha
    /// list record.
    /// </summary>
    private static void ParseStruct_SSvGachaCommentList_Core(Dictionary<string, object> dictionary, ref SSvGachaCommentList target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "ggid", ref target.ggid, ref stringBuilder);
        ParseString(dictionary, "comment", ref target.comment, ref stringBuilder);
    }

    /// <summary>
    /// Single-record wrapper with the same missing-key behaviour as the others: one error line is
    /// added and no exception is thrown.
    /// </summary>
    public static void ParseStruct_SSvGachaCommentList(Dictionary<string, object> dictionary, string stName, ref SSvGachaCommentList target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvGachaCommentList();
            Dictionary<string, object> element = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGachaCommentList_Core(element, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// A zero-length list under stName yields an empty array and no error line; only an absent key
    /// is reported.
    /// </summary>
    public static void ParseStructArray_SSvGachaCommentList(Dictionary<string, object> dictionary, string stName, ref SSvGachaCommentList[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> elementArray = (List<object>)dictionary[stName];

            target = new SSvGachaCommentList[elementArray.Count];
            int index = 0;
            foreach (object element in elementArray)
            {
                target[index] = new SSvGachaCommentList();

                Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                ParseStruct_SSvGachaCommentList_Core(elementItem, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds a jagged array from a list of lists, sizing each row from its inner list.
    /// </summary>
    public static void ParseStructArrayArray_SSvGachaCommentList(Dictionary<string, object> dictionary, string stName, ref SSvGachaCommentList[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> elementArrayArray = (List<object>)dictionary[stName];

            target = new SSvGachaCommentList[elementArrayArray.Count][];
            int indexArray = 0;
            foreach (List<object> elementArray in elementArrayArray)
            {
                target[indexArray] = new SSvGachaCommentList[elementArray.Count];

                int indexItem = 0;
                foreach (object element in elementArray)
                {
                    target[indexArray][indexItem] = new SSvGachaCommentList();

                    Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                    ParseStruct_SSvGachaCommentList_Core(elementItem, ref target[indexArray][indexItem], ref stringBuilder);
                    ++indexItem;
                }

                ++indexArray;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    #endregion

    #region SSvGetCard
    /// <summary>
    /// uid is the only field of this record read with ParseLong; the other four are ints.
    /// </summary>
    private static void ParseStruct_SSvGetCard_Core(Dictionary<string, object> dictionary, ref SSvGetCard target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "bid", ref target.bid, ref stringBuilder);
        ParseLong(dictionary, "uid", ref target.uid, ref stringBuilder);
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseInt(dictionary, "is_new", ref target.is_new, ref stringBuilder);
        ParseInt(dictionary, "is_new_ps", ref target.is_new_ps, ref stringBuilder);
    }

    /// <summary>
    /// Replaces target with a new instance filled from the dictionary under stName, or logs the key
    /// as missing.
    /// </summary>
    public static void ParseStruct_SSvGetCard(Dictionary<string, object> dictionary, string stName, ref SSvGetCard target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvGetCard();
            Dictionary<string, object> element = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGetCard_Core(element, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Parses each element of the list under stName into its own new record, preserving order.
    /// </summary>
    public static void ParseStructArray_SSvGetCard(Dictionary<string, object> dictionary, string stName, ref SSvGetCard[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> elementArray = (List<object>)dictionary[stName];

            target = new SSvGetCard[elementArray.Count];
            int index = 0;
            foreach (object element in elementArray)
            {
                target[index] = new SSvGetCard();

                Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                ParseStruct_SSvGetCard_Core(elementItem, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged variant; rows and items are counted separately, so their sizes come straight from the
    /// nested lists.
    /// </summary>
    public static void ParseStructArrayArray_SSvGetCard(Dictionary<string, object> dictionary, string stName, ref SSvGetCard[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> elementArrayArray = (List<object>)dictionary[stName];

            target = new SSvGetCard[elementArrayArray.Count][];
            int indexArray = 0;
            foreach (List<object> elementArray in elementArrayArray)
            {
                target[indexArray] = new SSvGetCard[elementArray.Count];

                int indexItem = 0;
                foreach (object element in elementArray)
                {
                    target[indexArray][indexItem] = new SSvGetCard();

                    Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                    ParseStruct_SSvGetCard_Core(elementItem, ref target[indexArray][indexItem], ref stringBuilder);
                    ++indexItem;
                }

                ++indexArray;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    #endregion

    #region SSvGachaItem
    /// <summary>
    /// Reads an item_id and a count into a fresh record supplied by the wrapper that calls it.
    /// </summary>
    private static void ParseStruct_SSvGachaItem_Core(Dictionary<string, object> dictionary, ref SSvGachaItem target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "item_id", ref target.item_id, ref stringBuilder);
        ParseInt(dictionary, "cnt", ref target.cnt, ref stringBuilder);
    }

    /// <summary>
    /// Fills one record when stName is present; otherwise appends the error line and keeps the
    /// caller's value.
    /// </summary>
    public static void ParseStruct_SSvGachaItem(Dictionary<string, object> dictionary, string stName, ref SSvGachaItem target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvGachaItem();
            Dictionary<string, object> element = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGachaItem_Core(element, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// A one-dimensional array whose length equals the list count under stName.
    /// </summary>
    public static void ParseStructArray_SSvGachaItem(Dictionary<string, object> dictionary, string stName, ref SSvGachaItem[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> elementArray = (List<object>)dictionary[stName];

            target = new SSvGachaItem[elementArray.Count];
            int index = 0;
            foreach (object element in elementArray)
            {
                target[index] = new SSvGachaItem();

                Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                ParseStruct_SSvGachaItem_Core(elementItem, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Two-level array, one row per inner list; an inner value that is not a list throws when the
    /// loop casts it.
    /// </summary>
    public static void ParseStructArrayArray_SSvGachaItem(Dictionary<string, object> dictionary, string stName, ref SSvGachaItem[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> elementArrayArray = (List<object>)dictionary[stName];

            target = new SSvGachaItem[elementArrayArray.Count][];
            int indexArray = 0;
            foreach (List<object> elementArray in elementArrayArray)
            {
                target[indexArray] = new SSvGachaItem[elementArray.Count];

                int indexItem = 0;
                foreach (object element in elementArray)
                {
                    target[indexArray][indexItem] = new SSvGachaItem();

                    Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                    ParseStruct_SSvGachaItem_Core(elementItem, ref target[indexArray][indexItem], ref stringBuilder);
                    ++indexItem;
                }

                ++indexArray;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    #endregion

    #region SSvRingList
    /// <summary>
    /// The widest record after the gacha list: it mixes ints, two strings and two longs, and shares
    /// the sgid, sg_cnt and sg_now keys with the gacha list record.
    /// </summary>
    private static void ParseStruct_SSvRingList_Core(Dictionary<string, object> dictionary, ref SSvRingList target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "base_id", ref target.base_id, ref stringBuilder);
        ParseInt(dictionary, "group_id", ref target.group_id, ref stringBuilder);
        ParseInt(dictionary, "item_type", ref target.item_type, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
        ParseInt(dictionary, "ring_num", ref target.ring_num, ref stringBuilder);
        // start and limit go through ParseLong, so their fields must stay long for the ref
        // arguments to compile.
        ParseLong(dictionary, "start", ref target.start, ref stringBuilder);
        ParseLong(dictionary, "limit", ref target.limit, ref stringBuilder);
        ParseInt(dictionary, "remain", ref target.remain, ref stringBuilder);
        ParseString(dictionary, "publicity", ref target.publicity, ref stringBuilder);
        ParseInt(dictionary, "sgid", ref target.sgid, ref stringBuilder);
        ParseInt(dictionary, "sg_cnt", ref target.sg_cnt, ref stringBuilder);
        ParseInt(dictionary, "sg_now", ref target.sg_now, ref stringBuilder);
        ParseInt(dictionary, "sort", ref target.sort, ref stringBuilder);
        ParseInt(dictionary, "dis_flg", ref target.dis_flg, ref stringBuilder);
    }

    /// <summary>
    /// Creates and fills the record when stName exists; otherwise target is untouched and the key
    /// is reported.
    /// </summary>
    public static void ParseStruct_SSvRingList(Dictionary<string, object> dictionary, string stName, ref SSvRingList target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvRingList();
            Dictionary<string, object> element = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvRingList_Core(element, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// One fresh record per list element. The array already replaces target before parsing begins,
    /// so a failing element leaves earlier slots filled.
    /// </summary>
    public static void ParseStructArray_SSvRingList(Dictionary<string, object> dictionary, string stName, ref SSvRingList[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> elementArray = (List<object>)dictionary[stName];

            target = new SSvRingList[elementArray.Count];
            int index = 0;
            foreach (object element in elementArray)
            {
                target[index] = new SSvRingList();

                Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                ParseStruct_SSvRingList_Core(elementItem, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged form, with each row sized from its own inner list.
    /// </summary>
    public static void ParseStructArrayArray_SSvRingList(Dictionary<string, object> dictionary, string stName, ref SSvRingList[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> elementArrayArray = (List<object>)dictionary[stName];

            target = new SSvRingList[elementArrayArray.Count][];
            int indexArray = 0;
            foreach (List<object> elementArray in elementArrayArray)
            {
                target[indexArray] = new SSvRingList[elementArray.Count];

                int indexItem = 0;
                foreach (object element in elementArray)
                {
                    target[indexArray][indexItem] = new SSvRingList();

                    Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                    ParseStruct_SSvRingList_Core(elementItem, ref target[indexArray][indexItem], ref stringBuilder);
                    ++indexItem;
                }

                ++indexArray;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    #endregion

    #region SSvPresentCard
    /// <summary>
    /// Three int fields read in order: id, type and is_new.
    /// </summary>
    private static void ParseStruct_SSvPresentCard_Core(Dictionary<string, object> dictionary, ref SSvPresentCard target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseInt(dictionary, "is_new", ref target.is_new, ref stringBuilder);
    }

    /// <summary>
    /// Single-record wrapper with the usual missing-key report.
    /// </summary>
    public static void ParseStruct_SSvPresentCard(Dictionary<string, object> dictionary, string stName, ref SSvPresentCard target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvPresentCard();
            Dictionary<string, object> element = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvPresentCard_Core(element, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Converts the list under stName into an array of the same length, filling each slot by
    /// reference.
    /// </summary>
    public static void ParseStructArray_SSvPresentCard(Dictionary<string, object> dictionary, string stName, ref SSvPresentCard[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> elementArray = (List<object>)dictionary[stName];

            target = new SSvPresentCard[elementArray.Count];
            int index = 0;
            foreach (object element in elementArray)
            {
                target[index] = new SSvPresentCard();

                Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                ParseStruct_SSvPresentCard_Core(elementItem, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// List of lists to a jagged array; empty inner lists become empty rows.
    /// </summary>
    public static void ParseStructArrayArray_SSvPresentCard(Dictionary<string, object> dictionary, string stName, ref SSvPresentCard[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> elementArrayArray = (List<object>)dictionary[stName];

            target = new SSvPresentCard[elementArrayArray.Count][];
            int indexArray = 0;
            foreach (List<object> elementArray in elementArrayArray)
            {
                target[indexArray] = new SSvPresentCard[elementArray.Count];

                int indexItem = 0;
                foreach (object element in elementArray)
                {
                    target[indexArray][indexItem] = new SSvPresentCard();

                    Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                    ParseStruct_SSvPresentCard_Core(elementItem, ref target[indexArray][indexItem], ref stringBuilder);
                    ++indexItem;
                }

                ++indexArray;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    #endregion

    #region SSvOmakeGroup
    /// <summary>
    /// This is the record type used by the gacha list's two bonus arrays. Its "rate" is read as a
    /// string, and its "prize" is itself an array parsed by ParseStructArray_SSvOmakeList, so
    /// errors from that level reach the same builder.
    /// </summary>
    private static void ParseStruct_SSvOmakeGroup_Core(Dictionary<string, object> dictionary, ref SSvOmakeGroup target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "group", ref target.group, ref stringBuilder);
        ParseString(dictionary, "rate", ref target.rate, ref stringBuilder);
        // A missing "prize" key leaves target.prize as the fresh instance has it and adds a line
        // for "prize"; group and rate are already read by then.
        ParseStructArray_SSvOmakeList(dictionary, "prize", ref target.prize, ref stringBuilder);
    }

    /// <summary>
    /// Fills one group from the dictionary under stName, or reports the key as missing.
    /// </summary>
    public static void ParseStruct_SSvOmakeGroup(Dictionary<string, object> dictionary, string stName, ref SSvOmakeGroup target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvOmakeGroup();
            Dictionary<string, object> element = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvOmakeGroup_Core(element, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// Called from the gacha list Core for both bonus lists. It allocates one group per list
    /// element and fills each in place. Unlike the record types above, this group type has no
    /// array-of-arrays wrapper.
    /// </summary>
    public static void ParseStructArray_SSvOmakeGroup(Dictionary<string, object> dictionary, string stName, ref SSvOmakeGroup[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> elementArray = (List<object>)dictionary[stName];

            target = new SSvOmakeGroup[elementArray.Count];
            int index = 0;
            foreach (object element in elementArray)
            {
                target[index] = new SSvOmakeGroup();

                Dictionary<string, object> elementItem = (Dictionary<string, object>)element;
                ParseStruct_SSvOmakeGroup_Core(elementItem, ref target[index], ref stringBuilder);
                ++index;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    #endregion
}
