/***************************************************************************/
//  サーバーとのJSON通信のResponse用に自動生成
/***************************************************************************/
using System.Collections.Generic;
using System.Text;

public partial class ServerResponseParseHelper
{
    /// <summary>
    /// Converts JSON that has already been deserialized into Dictionary&lt;string, object&gt;
    /// objects and List&lt;object&gt; arrays into the SSv* response records. Each record type has a
    /// private _Core method that copies its fields by key through ParseInt, ParseLong, ParseByte,
    /// ParseString and nested array parsers. Public wrappers look up stName and build one record, a
    /// one-dimensional array or a jagged array, handing every element to that _Core. A missing
    /// stName key leaves target untouched and appends "convert error " plus the key to the caller's
    /// StringBuilder. All of these calls pass that builder along, so one response's problems
    /// collect in one place. This method is the jagged-array wrapper for SSvInventoryArenaParts.
    /// </summary>
    public static void ParseStructArrayArray_SSvInventoryArenaParts(Dictionary<string, object> dictionary, string stName, ref SSvInventoryArenaParts[][] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvInventoryArenaParts[list.Count][];
            int arrayCounter1 = 0;
            foreach (var innerList in list)
            {
                target[arrayCounter1] = new SSvInventoryArenaParts[((List<object>)innerList).Count];
                int arrayCounter2 = 0;
                foreach (var item in ((List<object>)innerList))
                {
                    target[arrayCounter1][arrayCounter2] = new SSvInventoryArenaParts();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                    ParseStruct_SSvInventoryArenaParts_Core(subDictionary, ref target[arrayCounter1][arrayCounter2], ref stringBuilder);
                    arrayCounter2++;
                }
                arrayCounter1++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Fills an SSvInventoryPilotChip field by field from one JSON object. The wrappers below
    /// create the instance first and pass it by ref, so these reads write straight into the
    /// caller's variable or array slot. Every read gets the same builder as the wrapper, so
    /// anything the readers log lands beside the wrapper's own convert errors.
    /// </summary>
    private static void ParseStruct_SSvInventoryPilotChip_Core(Dictionary<string, object> dictionary, ref SSvInventoryPilotChip target, ref StringBuilder stringBuilder)
    {
        // u_id and unit_uid go through ParseLong and b_id and unit_bid through ParseInt. is_lock,
        // rank and disp_type use ParseByte. A ref argument must match the field type exactly, so
        // changing a field's width in the struct means switching the reader here, or the code no
        // longer compiles.
        ParseLong(dictionary, "u_id", ref target.u_id, ref stringBuilder);
        ParseInt(dictionary, "b_id", ref target.b_id, ref stringBuilder);
        ParseLong(dictionary, "unit_uid", ref target.unit_uid, ref stringBuilder);
        ParseInt(dictionary, "unit_bid", ref target.unit_bid, ref stringBuilder);
        ParseByte(dictionary, "is_lock", ref target.is_lock, ref stringBuilder);
        ParseByte(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseInt(dictionary, "personalize_id", ref target.personalize_id, ref stringBuilder);
        ParseByte(dictionary, "disp_type", ref target.disp_type, ref stringBuilder);
        ParseString(dictionary, "image", ref target.image, ref stringBuilder);
        ParseString(dictionary, "live2d", ref target.live2d, ref stringBuilder);
        // skill holds a JSON array of objects, so it goes through the one-dimensional struct array
        // parser for SSvUserPilotChipSkill rather than a scalar reader, and it shares the same
        // builder.
        ParseStructArray_SSvUserPilotChipSkill(dictionary, "skill", ref target.skill, ref stringBuilder);
    }
    /// <summary>
    /// Reads the object stored under stName into a single SSvInventoryPilotChip. When the key is
    /// present, target is replaced by a new instance before filling, so nothing from an earlier
    /// parse survives in it. When the key is absent, the old target stays as it was. A null
    /// dictionary throws before any check, and a null stName makes ContainsKey throw
    /// ArgumentNullException.
    /// </summary>
    public static void ParseStruct_SSvInventoryPilotChip(Dictionary<string, object> dictionary, string stName, ref SSvInventoryPilotChip target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            target = new SSvInventoryPilotChip();
            // The value must be a JSON object: a number, string or array here makes the cast throw
            // InvalidCastException. A JSON null casts to a null dictionary, which is passed on to
            // _Core as is.
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvInventoryPilotChip_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            // Only the key name is recorded and no exception is raised, so a caller learns of the
            // absent key only by inspecting the builder afterwards.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Reads the JSON array under stName into an SSvInventoryPilotChip[] of the same length and
    /// order. Example: an array of three objects gives a length-3 array, with arrayCounter running
    /// 0, 1, 2 as each object is filled. An empty JSON array gives a zero-length array and logs
    /// nothing.
    /// </summary>
    public static void ParseStructArray_SSvInventoryPilotChip(Dictionary<string, object> dictionary, string stName, ref SSvInventoryPilotChip[] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            // The value must be a List<object>. Any other type fails the cast, and a JSON null
            // leaves list null, so the Count read on the next line throws NullReferenceException.
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvInventoryPilotChip[list.Count];
            int arrayCounter = 0;
            foreach (var item in list)
            {
                // A fresh instance is stored first so the slot is initialised whatever the element
                // type; with a reference type the slot would still be null when _Core writes into
                // it.
                target[arrayCounter] = new SSvInventoryPilotChip();
                // Every element must itself be a JSON object. Because target was already assigned
                // above, a bad element that throws mid-loop leaves the caller holding the new
                // array with only the earlier slots filled.
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                // Passing the slot by ref makes _Core write into the array element itself; for a
                // value type, passing it any other way would fill a copy that is then thrown away.
                ParseStruct_SSvInventoryPilotChip_Core(subDictionary, ref target[arrayCounter], ref stringBuilder);
                arrayCounter++;
            }
        }
        else
        {
            // An absent key keeps whatever array the caller already held, which may be null, so
            // callers should not assume target was allocated.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Builds a jagged SSvInventoryPilotChip[][] from a JSON array of arrays, keeping each inner
    /// array's own length. Example: [[a,b],[]] gives a target of length 2, with target[0] of length
    /// 2 filled from a and b and target[1] of length 0.
    /// </summary>
    public static void ParseStructArrayArray_SSvInventoryPilotChip(Dictionary<string, object> dictionary, string stName, ref SSvInventoryPilotChip[][] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            // Only the outer dimension is known at this point; each row is sized separately inside
            // the loop, which is what lets rows differ in length.
            target = new SSvInventoryPilotChip[list.Count][];
            int arrayCounter1 = 0;
            foreach (var innerList in list)
            {
                // Every outer element must be a JSON array; an object or scalar at this level
                // fails the cast, and a null row throws when its Count is read.
                target[arrayCounter1] = new SSvInventoryPilotChip[((List<object>)innerList).Count];
                // Restarts at 0 for each row, so column indices never carry over from the previous
                // row.
                int arrayCounter2 = 0;
                foreach (var item in ((List<object>)innerList))
                {
                    target[arrayCounter1][arrayCounter2] = new SSvInventoryPilotChip();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                    // Both indices are advanced by hand alongside foreach, so they always equal
                    // the element's position in the JSON lists and never pass the end of the
                    // arrays sized from those same lists.
                    ParseStruct_SSvInventoryPilotChip_Core(subDictionary, ref target[arrayCounter1][arrayCounter2], ref stringBuilder);
                    arrayCounter2++;
                }
                arrayCounter1++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Copies the three SSvInventory fields by their JSON keys: id and num as 32-bit integers and
    /// term_fg as a byte.
    /// </summary>
    private static void ParseStruct_SSvInventory_Core(Dictionary<string, object> dictionary, ref SSvInventory target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
        ParseByte(dictionary, "term_fg", ref target.term_fg, ref stringBuilder);
    }
    /// <summary>
    /// Single-object form for SSvInventory with the same contract as the pilot chip version:
    /// replace target and fill it on success, or log and keep it when stName is absent.
    /// </summary>
    public static void ParseStruct_SSvInventory(Dictionary<string, object> dictionary, string stName, ref SSvInventory target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            target = new SSvInventory();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvInventory_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Array form for SSvInventory: one output element per JSON element, in JSON order, with the
    /// output length taken from list.Count.
    /// </summary>
    public static void ParseStructArray_SSvInventory(Dictionary<string, object> dictionary, string stName, ref SSvInventory[] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            // Allocating from list.Count before the loop keeps every index written below inside
            // the array, since foreach visits exactly Count items of an unmodified list.
            target = new SSvInventory[list.Count];
            int arrayCounter = 0;
            foreach (var item in list)
            {
                target[arrayCounter] = new SSvInventory();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                ParseStruct_SSvInventory_Core(subDictionary, ref target[arrayCounter], ref stringBuilder);
                arrayCounter++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Jagged form for SSvInventory. Each row is sized from its own inner list, so a response such
    /// as [[x],[y,z]] yields rows of lengths 1 and 2.
    /// </summary>
    public static void ParseStructArrayArray_SSvInventory(Dictionary<string, object> dictionary, string stName, ref SSvInventory[][] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvInventory[list.Count][];
            int arrayCounter1 = 0;
            foreach (var innerList in list)
            {
                // A row that is an empty JSON array becomes a zero-length inner array, not null,
                // so code reading target can index rows without a null check.
                target[arrayCounter1] = new SSvInventory[((List<object>)innerList).Count];
                int arrayCounter2 = 0;
                foreach (var item in ((List<object>)innerList))
                {
                    target[arrayCounter1][arrayCounter2] = new SSvInventory();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                    ParseStruct_SSvInventory_Core(subDictionary, ref target[arrayCounter1][arrayCounter2], ref stringBuilder);
                    arrayCounter2++;
                }
                arrayCounter1++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// An SSvDramaCheck holds just an integer id and a string title, read from the keys id and
    /// title.
    /// </summary>
    private static void ParseStruct_SSvDramaCheck_Core(Dictionary<string, object> dictionary, ref SSvDramaCheck target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseString(dictionary, "title", ref target.title, ref stringBuilder);
    }
    /// <summary>
    /// Reads the object under stName into target. A missing key appends the error line and leaves
    /// target unchanged; a value that is not an object throws on the cast.
    /// </summary>
    public static void ParseStruct_SSvDramaCheck(Dictionary<string, object> dictionary, string stName, ref SSvDramaCheck target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            target = new SSvDramaCheck();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvDramaCheck_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Array form for SSvDramaCheck. An empty JSON array still counts as present: target becomes a
    /// zero-length array and nothing is logged, unlike an absent key.
    /// </summary>
    public static void ParseStructArray_SSvDramaCheck(Dictionary<string, object> dictionary, string stName, ref SSvDramaCheck[] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvDramaCheck[list.Count];
            int arrayCounter = 0;
            foreach (var item in list)
            {
                target[arrayCounter] = new SSvDramaCheck();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                ParseStruct_SSvDramaCheck_Core(subDictionary, ref target[arrayCounter], ref stringBuilder);
                arrayCounter++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Jagged form for SSvDramaCheck. Only the outer key is checked; keys inside the nested objects
    /// are left to the readers in _Core.
    /// </summary>
    public static void ParseStructArrayArray_SSvDramaCheck(Dictionary<string, object> dictionary, string stName, ref SSvDramaCheck[][] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvDramaCheck[list.Count][];
            int arrayCounter1 = 0;
            foreach (var innerList in list)
            {
                target[arrayCounter1] = new SSvDramaCheck[((List<object>)innerList).Count];
                int arrayCounter2 = 0;
                foreach (var item in ((List<object>)innerList))
                {
                    target[arrayCounter1][arrayCounter2] = new SSvDramaCheck();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                    ParseStruct_SSvDramaCheck_Core(subDictionary, ref target[arrayCounter1][arrayCounter2], ref stringBuilder);
                    arrayCounter2++;
                }
                arrayCounter1++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// An SSvPilotChipMainList reads three 32-bit ids (id, p_bid and bid) and two 64-bit values,
    /// start and end.
    /// </summary>
    private static void ParseStruct_SSvPilotChipMainList_Core(Dictionary<string, object> dictionary, ref SSvPilotChipMainList target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "p_bid", ref target.p_bid, ref stringBuilder);
        ParseInt(dictionary, "bid", ref target.bid, ref stringBuilder);
        // start and end use ParseLong, so the struct fields are long and can hold values beyond
        // the int range; switching them to ParseInt would need the field types changed too.
        ParseLong(dictionary, "start", ref target.start, ref stringBuilder);
        ParseLong(dictionary, "end", ref target.end, ref stringBuilder);
    }
    /// <summary>
    /// Single-object form for SSvPilotChipMainList. When stName holds an object, target gets a new
    /// instance and then each of its five fields is read from that object.
    /// </summary>
    public static void ParseStruct_SSvPilotChipMainList(Dictionary<string, object> dictionary, string stName, ref SSvPilotChipMainList target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            target = new SSvPilotChipMainList();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvPilotChipMainList_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Array form for SSvPilotChipMainList. Because target is assigned before the loop, an
    /// exception from a bad element leaves the caller with a partly filled new array rather than
    /// the old one.
    /// </summary>
    public static void ParseStructArray_SSvPilotChipMainList(Dictionary<string, object> dictionary, string stName, ref SSvPilotChipMainList[] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvPilotChipMainList[list.Count];
            int arrayCounter = 0;
            foreach (var item in list)
            {
                target[arrayCounter] = new SSvPilotChipMainList();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                ParseStruct_SSvPilotChipMainList_Core(subDictionary, ref target[arrayCounter], ref stringBuilder);
                arrayCounter++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Jagged form for SSvPilotChipMainList, using the same row-by-row sizing and two hand-kept
    /// counters as the other jagged methods.
    /// </summary>
    public static void ParseStructArrayArray_SSvPilotChipMainList(Dictionary<string, object> dictionary, string stName, ref SSvPilotChipMainList[][] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvPilotChipMainList[list.Count][];
            int arrayCounter1 = 0;
            foreach (var innerList in list)
            {
                target[arrayCounter1] = new SSvPilotChipMainList[((List<object>)innerList).Count];
                int arrayCounter2 = 0;
                foreach (var item in ((List<object>)innerList))
                {
                    target[arrayCounter1][arrayCounter2] = new SSvPilotChipMainList();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                    ParseStruct_SSvPilotChipMainList_Core(subDictionary, ref target[arrayCounter1][arrayCounter2], ref stringBuilder);
                    arrayCounter2++;
                }
                arrayCounter1++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// An SSvEventScenario carries an integer id and a string name.
    /// </summary>
    private static void ParseStruct_SSvEventScenario_Core(Dictionary<string, object> dictionary, ref SSvEventScenario target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
    }
    /// <summary>
    /// Single-object form for SSvEventScenario; the value under stName must be a JSON object or the
    /// cast throws.
    /// </summary>
    public static void ParseStruct_SSvEventScenario(Dictionary<string, object> dictionary, string stName, ref SSvEventScenario target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            target = new SSvEventScenario();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvEventScenario_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Array form for SSvEventScenario; the result keeps the JSON order, so index i holds the i-th
    /// object of the list.
    /// </summary>
    public static void ParseStructArray_SSvEventScenario(Dictionary<string, object> dictionary, string stName, ref SSvEventScenario[] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvEventScenario[list.Count];
            int arrayCounter = 0;
            foreach (var item in list)
            {
                target[arrayCounter] = new SSvEventScenario();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                ParseStruct_SSvEventScenario_Core(subDictionary, ref target[arrayCounter], ref stringBuilder);
                arrayCounter++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Jagged form for SSvEventScenario. A missing outer key logs once for the whole structure, not
    /// once per row.
    /// </summary>
    public static void ParseStructArrayArray_SSvEventScenario(Dictionary<string, object> dictionary, string stName, ref SSvEventScenario[][] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvEventScenario[list.Count][];
            int arrayCounter1 = 0;
            foreach (var innerList in list)
            {
                target[arrayCounter1] = new SSvEventScenario[((List<object>)innerList).Count];
                int arrayCounter2 = 0;
                foreach (var item in ((List<object>)innerList))
                {
                    target[arrayCounter1][arrayCounter2] = new SSvEventScenario();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                    ParseStruct_SSvEventScenario_Core(subDictionary, ref target[arrayCounter1][arrayCounter2], ref stringBuilder);
                    arrayCounter2++;
                }
                arrayCounter1++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// An SSvCpOrder reads idx, num and remain as ints and type as a byte. day goes through
    /// ParseString, so that field is a string, not a number.
    /// </summary>
    private static void ParseStruct_SSvCpOrder_Core(Dictionary<string, object> dictionary, ref SSvCpOrder target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "idx", ref target.idx, ref stringBuilder);
        ParseByte(dictionary, "type", ref target.type, ref stringBuilder);
        ParseString(dictionary, "day", ref target.day, ref stringBuilder);
        ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
        ParseInt(dictionary, "remain", ref target.remain, ref stringBuilder);
    }
    /// <summary>
    /// Single-object form for SSvCpOrder, with the same replace-or-log contract as the other
    /// single-object wrappers.
    /// </summary>
    public static void ParseStruct_SSvCpOrder(Dictionary<string, object> dictionary, string stName, ref SSvCpOrder target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            target = new SSvCpOrder();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvCpOrder_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Array form for SSvCpOrder. Example: two order objects give target of length 2, filled at
    /// indices 0 and 1 in JSON order.
    /// </summary>
    public static void ParseStructArray_SSvCpOrder(Dictionary<string, object> dictionary, string stName, ref SSvCpOrder[] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvCpOrder[list.Count];
            int arrayCounter = 0;
            foreach (var item in list)
            {
                target[arrayCounter] = new SSvCpOrder();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                ParseStruct_SSvCpOrder_Core(subDictionary, ref target[arrayCounter], ref stringBuilder);
                arrayCounter++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Jagged form for SSvCpOrder; each inner list must contain only JSON objects.
    /// </summary>
    public static void ParseStructArrayArray_SSvCpOrder(Dictionary<string, object> dictionary, string stName, ref SSvCpOrder[][] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvCpOrder[list.Count][];
            int arrayCounter1 = 0;
            foreach (var innerList in list)
            {
                target[arrayCounter1] = new SSvCpOrder[((List<object>)innerList).Count];
                int arrayCounter2 = 0;
                foreach (var item in ((List<object>)innerList))
                {
                    target[arrayCounter1][arrayCounter2] = new SSvCpOrder();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                    ParseStruct_SSvCpOrder_Core(subDictionary, ref target[arrayCounter1][arrayCounter2], ref stringBuilder);
                    arrayCounter2++;
                }
                arrayCounter1++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// An SSvBattleMenuInfo combines an int array (label_id), a string (free_text) and a byte
    /// (is_close).
    /// </summary>
    private static void ParseStruct_SSvBattleMenuInfo_Core(Dictionary<string, object> dictionary, ref SSvBattleMenuInfo target, ref StringBuilder stringBuilder)
    {
        // label_id is a JSON array of numbers, so it uses ParseIntArray and target.label_id is an
        // int array rather than a single int.
        ParseIntArray(dictionary, "label_id", ref target.label_id, ref stringBuilder);
        ParseString(dictionary, "free_text", ref target.free_text, ref stringBuilder);
        ParseByte(dictionary, "is_close", ref target.is_close, ref stringBuilder);
    }
    /// <summary>
    /// Single-object form for SSvBattleMenuInfo. A new instance is made before filling, so a
    /// label_id array from an earlier value of target is not kept.
    /// </summary>
    public static void ParseStruct_SSvBattleMenuInfo(Dictionary<string, object> dictionary, string stName, ref SSvBattleMenuInfo target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            target = new SSvBattleMenuInfo();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvBattleMenuInfo_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Array form for SSvBattleMenuInfo; each element gets its own label_id array from its own JSON
    /// object.
    /// </summary>
    public static void ParseStructArray_SSvBattleMenuInfo(Dictionary<string, object> dictionary, string stName, ref SSvBattleMenuInfo[] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvBattleMenuInfo[list.Count];
            int arrayCounter = 0;
            foreach (var item in list)
            {
                target[arrayCounter] = new SSvBattleMenuInfo();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                ParseStruct_SSvBattleMenuInfo_Core(subDictionary, ref target[arrayCounter], ref stringBuilder);
                arrayCounter++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Jagged form for SSvBattleMenuInfo, with rows sized one by one from the inner lists.
    /// </summary>
    public static void ParseStructArrayArray_SSvBattleMenuInfo(Dictionary<string, object> dictionary, string stName, ref SSvBattleMenuInfo[][] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvBattleMenuInfo[list.Count][];
            int arrayCounter1 = 0;
            foreach (var innerList in list)
            {
                target[arrayCounter1] = new SSvBattleMenuInfo[((List<object>)innerList).Count];
                int arrayCounter2 = 0;
                foreach (var item in ((List<object>)innerList))
                {
                    target[arrayCounter1][arrayCounter2] = new SSvBattleMenuInfo();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                    ParseStruct_SSvBattleMenuInfo_Core(subDictionary, ref target[arrayCounter1][arrayCounter2], ref stringBuilder);
                    arrayCounter2++;
                }
                arrayCounter1++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// An SSvMissionList reads seven int fields and two strings (topic and hint) by key, plus the
    /// nested prize array pp. The reads run in the listed order and all share the same builder.
    /// </summary>
    private static void ParseStruct_SSvMissionList_Core(Dictionary<string, object> dictionary, ref SSvMissionList target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "m_id", ref target.m_id, ref stringBuilder);
        ParseInt(dictionary, "mtype", ref target.mtype, ref stringBuilder);
        ParseInt(dictionary, "cnt", ref target.cnt, ref stringBuilder);
        ParseInt(dictionary, "status", ref target.status, ref stringBuilder);
        ParseString(dictionary, "topic", ref target.topic, ref stringBuilder);
        ParseString(dictionary, "hint", ref target.hint, ref stringBuilder);
        ParseInt(dictionary, "attr", ref target.attr, ref stringBuilder);
        // pp is an array of objects, so it goes to the SSvPrizepack array parser, which builds
        // target.pp from the list under that key.
        ParseStructArray_SSvPrizepack(dictionary, "pp", ref target.pp, ref stringBuilder);
        ParseInt(dictionary, "premium", ref target.premium, ref stringBuilder);
        ParseInt(dictionary, "premium_num", ref target.premium_num, ref stringBuilder);
    }
    /// <summary>
    /// Single-object form for SSvMissionList. The nested pp array is rebuilt along with the rest,
    /// since the whole record is replaced first.
    /// </summary>
    public static void ParseStruct_SSvMissionList(Dictionary<string, object> dictionary, string stName, ref SSvMissionList target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            target = new SSvMissionList();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvMissionList_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Array form for SSvMissionList. Each element's pp array is parsed inside that element's _Core
    /// call, so one bad prize entry stops the loop at that mission.
    /// </summary>
    public static void ParseStructArray_SSvMissionList(Dictionary<string, object> dictionary, string stName, ref SSvMissionList[] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvMissionList[list.Count];
            int arrayCounter = 0;
            foreach (var item in list)
            {
                target[arrayCounter] = new SSvMissionList();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                ParseStruct_SSvMissionList_Core(subDictionary, ref target[arrayCounter], ref stringBuilder);
                arrayCounter++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Jagged form for SSvMissionList, giving rows of missions whose lengths follow the inner JSON
    /// arrays.
    /// </summary>
    public static void ParseStructArrayArray_SSvMissionList(Dictionary<string, object> dictionary, string stName, ref SSvMissionList[][] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvMissionList[list.Count][];
            int arrayCounter1 = 0;
            foreach (var innerList in list)
            {
                target[arrayCounter1] = new SSvMissionList[((List<object>)innerList).Count];
                int arrayCounter2 = 0;
                foreach (var item in ((List<object>)innerList))
                {
                    target[arrayCounter1][arrayCounter2] = new SSvMissionList();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                    ParseStruct_SSvMissionList_Core(subDictionary, ref target[arrayCounter1][arrayCounter2], ref stringBuilder);
                    arrayCounter2++;
                }
                arrayCounter1++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// An SSvPremiumList reads four int fields: type, pid, num and box.
    /// </summary>
    private static void ParseStruct_SSvPremiumList_Core(Dictionary<string, object> dictionary, ref SSvPremiumList target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseInt(dictionary, "pid", ref target.pid, ref stringBuilder);
        ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
        ParseInt(dictionary, "box", ref target.box, ref stringBuilder);
    }
    /// <summary>
    /// Single-object form for SSvPremiumList, with the same replace-or-log contract as the other
    /// single-object wrappers.
    /// </summary>
    public static void ParseStruct_SSvPremiumList(Dictionary<string, object> dictionary, string stName, ref SSvPremiumList target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            target = new SSvPremiumList();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvPremiumList_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Array form for SSvPremiumList; an empty JSON array yields a zero-length array without an
    /// error line.
    /// </summary>
    public static void ParseStructArray_SSvPremiumList(Dictionary<string, object> dictionary, string stName, ref SSvPremiumList[] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvPremiumList[list.Count];
            int arrayCounter = 0;
            foreach (var item in list)
            {
                target[arrayCounter] = new SSvPremiumList();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                ParseStruct_SSvPremiumList_Core(subDictionary, ref target[arrayCounter], ref stringBuilder);
                arrayCounter++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Jagged form for SSvPremiumList; a non-list row throws InvalidCastException on its cast.
    /// </summary>
    public static void ParseStructArrayArray_SSvPremiumList(Dictionary<string, object> dictionary, string stName, ref SSvPremiumList[][] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvPremiumList[list.Count][];
            int arrayCounter1 = 0;
            foreach (var innerList in list)
            {
                target[arrayCounter1] = new SSvPremiumList[((List<object>)innerList).Count];
                int arrayCounter2 = 0;
                foreach (var item in ((List<object>)innerList))
                {
                    target[arrayCounter1][arrayCounter2] = new SSvPremiumList();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                    ParseStruct_SSvPremiumList_Core(subDictionary, ref target[arrayCounter1][arrayCounter2], ref stringBuilder);
                    arrayCounter2++;
                }
                arrayCounter1++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// An SSvMultiOtherField reads uid, cap and the coordinates x and y as ints, and uname as a
    /// string.
    /// </summary>
    private static void ParseStruct_SSvMultiOtherField_Core(Dictionary<string, object> dictionary, ref SSvMultiOtherField target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "uid", ref target.uid, ref stringBuilder);
        ParseInt(dictionary, "cap", ref target.cap, ref stringBuilder);
        ParseInt(dictionary, "x", ref target.x, ref stringBuilder);
        ParseInt(dictionary, "y", ref target.y, ref stringBuilder);
        ParseString(dictionary, "uname", ref target.uname, ref stringBuilder);
    }
    /// <summary>
    /// Single-object form for SSvMultiOtherField; a missing stName leaves target as it was and logs
    /// the key.
    /// </summary>
    public static void ParseStruct_SSvMultiOtherField(Dictionary<string, object> dictionary, string stName, ref SSvMultiOtherField target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            target = new SSvMultiOtherField();
            Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvMultiOtherField_Core(subDictionary, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Array form for SSvMultiOtherField, one entry per JSON object in list order.
    /// </summary>
    public static void ParseStructArray_SSvMultiOtherField(Dictionary<string, object> dictionary, string stName, ref SSvMultiOtherField[] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvMultiOtherField[list.Count];
            int arrayCounter = 0;
            foreach (var item in list)
            {
                target[arrayCounter] = new SSvMultiOtherField();
                Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                ParseStruct_SSvMultiOtherField_Core(subDictionary, ref target[arrayCounter], ref stringBuilder);
                arrayCounter++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Jagged form for SSvMultiOtherField. A JSON null in place of a row fails when that row's
    /// Count is read, after earlier rows are already stored in target.
    /// </summary>
    public static void ParseStructArrayArray_SSvMultiOtherField(Dictionary<string, object> dictionary, string stName, ref SSvMultiOtherField[][] target, ref StringBuilder stringBuilder)
    {
        //ディクショナリに"stName"キーが存在すれば
        if (dictionary.ContainsKey(stName) == true)
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SSvMultiOtherField[list.Count][];
            int arrayCounter1 = 0;
            foreach (var innerList in list)
            {
                target[arrayCounter1] = new SSvMultiOtherField[((List<object>)innerList).Count];
                int arrayCounter2 = 0;
                foreach (var item in ((List<object>)innerList))
                {
                    target[arrayCounter1][arrayCounter2] = new SSvMultiOtherField();
                    Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
                    ParseStruct_SSvMultiOtherField_Core(subDictionary, ref target[arrayCounter1][arrayCounter2], ref stringBuilder);
                    arrayCounter2++;
                }
                arrayCounter1++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// Fills an SSvMultiFacility from one JSON object. id is read as a 64-bit value, unlike the int
    /// uid of SSvMultiOtherField, while x, y and img are ints.
    /// </summary>
    private static void ParseStruct_SSvMultiFacility_Core(Dictionary<string, object> dictionary, ref SSvMultiFacility target, ref StringBuilder stringBuilder)
    {
        ParseLong(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "x", ref target.x, ref stringBuilder);
        ParseInt(dictionary, "y", ref target.y, ref stringBuilder);
        ParseInt(dictionary, "img", ref target.img, ref stringBuilder);
    }
}
