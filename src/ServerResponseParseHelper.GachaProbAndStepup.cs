/*
 * Turns response data held as nested Dictionary<string, object> and List<object> values into typed
 * SSv records for omake, ticket, chip, gacha probability, step-up and group gacha entries. Record
 * types have private core methods that copy fields out of one dictionary through the shared
 * ParseInt, ParseLong, ParseFloat, ParseByte and ParseString helpers. Public wrappers look up a
 * key in a parent dictionary and build from its value one record, a flat array, or a jagged array
 * of arrays. The wrappers differ only in how many list levels they walk before passing each leaf
 * dictionary to a core method. The cores for SSvGachaProb and SSvGachaStepupInfo call array
 * wrappers themselves, so parsing descends through nested records. A single StringBuilder travels
 * by reference through every call; a wrapper whose key is absent appends a "convert error" line
 * and leaves its target as passed, while a value of the wrong shape makes a cast throw instead.
 */
using System.Collections.Generic;
using UnityEngine;

//--------------------------------------------------------------------------------
// レスポンス（本コードは自動生成・上書きされます）
//--------------------------------------------------------------------------------
public partial class ServerResponseParseHelper
{
    //--------------------------------------------------------------------------------
    // 階層付き配列→SSvOmakeGroup型の配列の配列
    // 配列内のインデックス目に検索したキーを持つ値の配列があれば取得する
    // サーバーが内部で保持してるデータに合わせて配列のレイアウトをサーバーで行ったもの
    // 構造体[0] 階層0の配列
    // 構造体[1] 構造体[0]の子供とする
    // 構造体[2] 構造体[0]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[2]の子供とする
    //--------------------------------------------------------------------------------
    public static void ParseStructArrayArray_SSvOmakeGroup(Dictionary<string, object> dictionary,
                                                           string stName,
                                                           ref SSvOmakeGroup[][] target,
                                                           ref System.Text.StringBuilder stringBuilder)
    {
        // Reads a two-level list: the outer list under stName becomes target's first dimension and
        // each inner list one row of leaf records, so rows may have different lengths. Example: a
        // value of [[a, b], [], [c]] gives target.Length 3 with rows of 2, 0 and 1 records. Only
        // the two list levels are copied as they arrive; no parent-child links between records are
        // built here, so any hierarchy is carried only by the positions in the jagged array.
        if (dictionary.ContainsKey(stName))
        {
            // This is a direct cast: a value that is not a List<object> throws
            // InvalidCastException out of this method, and a null value passes the cast but makes
            // listObj0.Count throw NullReferenceException on the next line.
            List<object> listObj0 = (List<object>)dictionary[stName];
            // Assigning through ref replaces the caller's array instead of growing it; an empty
            // outer list produces a zero-length array, not null.
            target = new SSvOmakeGroup[listObj0.Count][];
            int listIndex0 = 0;
            // The typed foreach inserts a cast on every outer element, so an element that is a
            // dictionary or a scalar instead of a list throws InvalidCastException partway
            // through, after earlier rows were already written into target.
            foreach (List<object> listObj1 in listObj0)
            {
                // Each row is sized from its own inner list before any leaf is read, so every slot
                // of the row exists when the core method is handed a ref to it.
                target[listIndex0] = new SSvOmakeGroup[listObj1.Count];
                int listIndex1 = 0;
                foreach (object listIn1ObjTmp in listObj1)
                {
                    // A new instance goes into the slot before parsing, so the core method writes
                    // into a fresh record rather than into whatever default the array slot holds.
                    target[listIndex0][listIndex1] = new SSvOmakeGroup();
                    // Leaves must be dictionaries keyed by field name; any other element type
                    // makes this cast throw.
                    Dictionary<string, object> subDict = (Dictionary<string, object>)listIn1ObjTmp;
                    // Passing the array element by ref lets the core method write its fields
                    // straight into the slot of target, with no copy to store back afterwards.
                    ParseStruct_SSvOmakeGroup_Core(subDict,
                                                   ref target[listIndex0][listIndex1],
                                                   ref stringBuilder);
                    ++listIndex1;
                }
                // The two counters advance in step with their foreach loops, so after parsing [[a,
                // b], [c]] listIndex0 ends at 2 and the rows hold 2 and 1 records, one slot per
                // element with none skipped.
                ++listIndex0;
            }
        }
        else
        {
            // The missing-key path appends one line naming only the key, not the type, leaves
            // target exactly as the caller passed it, and returns normally, so the only trace of
            // the miss is that line in stringBuilder.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvOmakeList型のコア解析関数
    //--------------------------------------------------------------------------------
    static void ParseStruct_SSvOmakeList_Core(Dictionary<string, object> dictionary,
                                              ref SSvOmakeList target,
                                              ref System.Text.StringBuilder stringBuilder)
    {
        // Reads the type, pid, num and name keys of one omake entry dictionary. Each helper takes
        // the field by ref, and C# requires a ref argument to match the parameter type exactly, so
        // a field's declared type ties it to its helper: changing a field's type means choosing
        // the matching helper here too.
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseInt(dictionary, "pid", ref target.pid, ref stringBuilder);
        ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
    }
    //--------------------------------------------------------------------------------
    // SSvOmakeList型の解析
    //--------------------------------------------------------------------------------
    public static void ParseStruct_SSvOmakeList(Dictionary<string, object> dictionary,
                                                string stName,
                                                ref SSvOmakeList target,
                                                ref System.Text.StringBuilder stringBuilder)
    {
        // Handles a single record stored under stName; the value there must itself be a dictionary
        // holding the record's keys, not a list.
        if (dictionary.ContainsKey(stName))
        {
            // target is replaced with a new instance before its fields are read, so nothing the
            // caller's target held survives into the result; any field the core leaves untouched
            // keeps the new instance's initial value.
            target = new SSvOmakeList();
            // The sub-dictionary cast throws InvalidCastException when the value under stName is a
            // list or a scalar.
            Dictionary<string, object> subDict = (Dictionary<string, object>)dictionary[stName];
            // The core call fills the very variable the caller passed, since target is forwarded
            // by ref rather than copied into a local.
            ParseStruct_SSvOmakeList_Core(subDict, ref target, ref stringBuilder);
        }
        else
        {
            // Same missing-key handling as every wrapper here: one "convert error" line with the
            // key name, target untouched, no exception.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvOmakeList型の配列解析
    //--------------------------------------------------------------------------------
    public static void ParseStructArray_SSvOmakeList(Dictionary<string, object> dictionary,
                                                     string stName,
                                                     ref SSvOmakeList[] target,
                                                     ref System.Text.StringBuilder stringBuilder)
    {
        // Handles a flat list of records: each element under stName must be a dictionary, and
        // element i becomes target[i]. Example: a list of three omake dictionaries yields an array
        // of length 3, filled at indexes 0, 1 and 2 in list order.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj = (List<object>)dictionary[stName];
            // The array length is fixed from Count up front, so an empty list yields a zero-length
            // array and the loop below never runs.
            target = new SSvOmakeList[listObj.Count];
            int listIndex = 0;
            foreach (object listObjTmp in listObj)
            {
                // Slot i gets a new instance before the core call writes into it by ref.
                target[listIndex] = new SSvOmakeList();
                Dictionary<string, object> subDict = (Dictionary<string, object>)listObjTmp;
                ParseStruct_SSvOmakeList_Core(subDict, ref target[listIndex], ref stringBuilder);
                // listIndex tracks the foreach position; it is the only link between a list
                // element and its array slot.
                ++listIndex;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // 階層付き配列→SSvOmakeList型の配列の配列
    // 配列内のインデックス目に検索したキーを持つ値の配列があれば取得する
    // サーバーが内部で保持してるデータに合わせて配列のレイアウトをサーバーで行ったもの
    // 構造体[0] 階層0の配列
    // 構造体[1] 構造体[0]の子供とする
    // 構造体[2] 構造体[0]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[2]の子供とする
    //--------------------------------------------------------------------------------
    public static void ParseStructArrayArray_SSvOmakeList(Dictionary<string, object> dictionary,
                                                          string stName,
                                                          ref SSvOmakeList[][] target,
                                                          ref System.Text.StringBuilder stringBuilder)
    {
        // Same two-level walk as the SSvOmakeGroup version, except that every leaf is filled by
        // the SSvOmakeList core from its type, pid, num and name keys.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj0 = (List<object>)dictionary[stName];
            target = new SSvOmakeList[listObj0.Count][];
            int listIndex0 = 0;
            // Each outer element is cast to List<object> by the typed foreach; an empty inner list
            // is allowed and yields an empty row.
            foreach (List<object> listObj1 in listObj0)
            {
                target[listIndex0] = new SSvOmakeList[listObj1.Count];
                int listIndex1 = 0;
                foreach (object listIn1ObjTmp in listObj1)
                {
                    // Fresh instance per leaf, written in place through the ref on the next call.
                    target[listIndex0][listIndex1] = new SSvOmakeList();
                    Dictionary<string, object> subDict = (Dictionary<string, object>)listIn1ObjTmp;
                    ParseStruct_SSvOmakeList_Core(subDict,
                                                  ref target[listIndex0][listIndex1],
                                                  ref stringBuilder);
                    ++listIndex1;
                }
                // Example: [[x], [y, z]] leaves listIndex0 at 2 and gives rows of length 1 and 2.
                ++listIndex0;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvTicketUnitList型のコア解析関数
    //--------------------------------------------------------------------------------
    static void ParseStruct_SSvTicketUnitList_Core(Dictionary<string, object> dictionary,
                                                   ref SSvTicketUnitList target,
                                                   ref System.Text.StringBuilder stringBuilder)
    {
        // Reads the ten keys of one ticket unit entry: id, base_id, group_id, name, num,
        // ticket_num, limit, remain, publicity and sort. Keys are looked up in the dictionary
        // passed in, so this core behaves the same whether it was reached from the single, flat or
        // two-level wrapper.
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "base_id", ref target.base_id, ref stringBuilder);
        ParseInt(dictionary, "group_id", ref target.group_id, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
        ParseInt(dictionary, "ticket_num", ref target.ticket_num, ref stringBuilder);
        // limit is the one key here read through ParseLong; since ref arguments must match
        // exactly, target.limit has to be of the type ParseLong's parameter takes and cannot go
        // through ParseInt like its neighbours.
        ParseLong(dictionary, "limit", ref target.limit, ref stringBuilder);
        ParseInt(dictionary, "remain", ref target.remain, ref stringBuilder);
        // publicity is read as text by ParseString, like name.
        ParseString(dictionary, "publicity", ref target.publicity, ref stringBuilder);
        ParseInt(dictionary, "sort", ref target.sort, ref stringBuilder);
    }
    //--------------------------------------------------------------------------------
    // SSvTicketUnitList型の解析
    //--------------------------------------------------------------------------------
    public static void ParseStruct_SSvTicketUnitList(Dictionary<string, object> dictionary,
                                                     string stName,
                                                     ref SSvTicketUnitList target,
                                                     ref System.Text.StringBuilder stringBuilder)
    {
        // Single ticket unit record under stName; the value must be a dictionary.
        if (dictionary.ContainsKey(stName))
        {
            // Replaces the caller's record before filling it, so values from an earlier parse into
            // the same variable are not carried over.
            target = new SSvTicketUnitList();
            Dictionary<string, object> subDict = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvTicketUnitList_Core(subDict, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvTicketUnitList型の配列解析
    //--------------------------------------------------------------------------------
    public static void ParseStructArray_SSvTicketUnitList(Dictionary<string, object> dictionary,
                                                          string stName,
                                                          ref SSvTicketUnitList[] target,
                                                          ref System.Text.StringBuilder stringBuilder)
    {
        // Flat list of ticket unit dictionaries; list order is kept, so target[0] is the first
        // element of the list.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj = (List<object>)dictionary[stName];
            // A null value passes the cast above and then throws NullReferenceException here on
            // Count.
            target = new SSvTicketUnitList[listObj.Count];
            int listIndex = 0;
            foreach (object listObjTmp in listObj)
            {
                target[listIndex] = new SSvTicketUnitList();
                Dictionary<string, object> subDict = (Dictionary<string, object>)listObjTmp;
                // Each slot is filled in place through ref target[listIndex].
                ParseStruct_SSvTicketUnitList_Core(subDict, ref target[listIndex], ref stringBuilder);
                ++listIndex;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // 階層付き配列→SSvTicketUnitList型の配列の配列
    // 配列内のインデックス目に検索したキーを持つ値の配列があれば取得する
    // サーバーが内部で保持してるデータに合わせて配列のレイアウトをサーバーで行ったもの
    // 構造体[0] 階層0の配列
    // 構造体[1] 構造体[0]の子供とする
    // 構造体[2] 構造体[0]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[2]の子供とする
    //--------------------------------------------------------------------------------
    public static void ParseStructArrayArray_SSvTicketUnitList(Dictionary<string, object> dictionary,
                                                               string stName,
                                                               ref SSvTicketUnitList[][] target,
                                                               ref System.Text.StringBuilder stringBuilder)
    {
        // Two-level ticket unit lists, copied row by row; the hierarchy described above exists
        // only as row and column positions in the resulting jagged array.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj0 = (List<object>)dictionary[stName];
            // The outer array starts with every row null; each row is assigned inside the loop
            // before any leaf is written into it.
            target = new SSvTicketUnitList[listObj0.Count][];
            int listIndex0 = 0;
            foreach (List<object> listObj1 in listObj0)
            {
                target[listIndex0] = new SSvTicketUnitList[listObj1.Count];
                int listIndex1 = 0;
                foreach (object listIn1ObjTmp in listObj1)
                {
                    // Each leaf slot is set to a new record, then filled through ref by the ticket
                    // unit core.
                    target[listIndex0][listIndex1] = new SSvTicketUnitList();
                    Dictionary<string, object> subDict = (Dictionary<string, object>)listIn1ObjTmp;
                    ParseStruct_SSvTicketUnitList_Core(subDict,
                                                       ref target[listIndex0][listIndex1],
                                                       ref stringBuilder);
                    ++listIndex1;
                }
                ++listIndex0;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvPilotChipTicketList型のコア解析関数
    //--------------------------------------------------------------------------------
    static void ParseStruct_SSvPilotChipTicketList_Core(Dictionary<string, object> dictionary,
                                                        ref SSvPilotChipTicketList target,
                                                        ref System.Text.StringBuilder stringBuilder)
    {
        // Reads fourteen keys for one pilot chip ticket entry: the ticket unit keys except
        // publicity, plus item_type, sgid, sg_cnt, sg_now and pickup_flg.
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "base_id", ref target.base_id, ref stringBuilder);
        ParseInt(dictionary, "group_id", ref target.group_id, ref stringBuilder);
        ParseInt(dictionary, "item_type", ref target.item_type, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
        ParseInt(dictionary, "ticket_num", ref target.ticket_num, ref stringBuilder);
        // As in the ticket unit core, limit alone goes through ParseLong, so its field type is
        // pinned to that helper's ref parameter.
        ParseLong(dictionary, "limit", ref target.limit, ref stringBuilder);
        ParseInt(dictionary, "remain", ref target.remain, ref stringBuilder);
        // sgid, sg_cnt and sg_now are three separate ParseInt reads; nothing here relates their
        // values to each other.
        ParseInt(dictionary, "sgid", ref target.sgid, ref stringBuilder);
        ParseInt(dictionary, "sg_cnt", ref target.sg_cnt, ref stringBuilder);
        ParseInt(dictionary, "sg_now", ref target.sg_now, ref stringBuilder);
        ParseInt(dictionary, "sort", ref target.sort, ref stringBuilder);
        ParseInt(dictionary, "pickup_flg", ref target.pickup_flg, ref stringBuilder);
    }
    //--------------------------------------------------------------------------------
    // SSvPilotChipTicketList型の解析
    //--------------------------------------------------------------------------------
    public static void ParseStruct_SSvPilotChipTicketList(Dictionary<string, object> dictionary,
                                                          string stName,
                                                          ref SSvPilotChipTicketList target,
                                                          ref System.Text.StringBuilder stringBuilder)
    {
        // Single pilot chip ticket record under stName.
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvPilotChipTicketList();
            Dictionary<string, object> subDict = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvPilotChipTicketList_Core(subDict, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvPilotChipTicketList型の配列解析
    //--------------------------------------------------------------------------------
    public static void ParseStructArray_SSvPilotChipTicketList(Dictionary<string, object> dictionary,
                                                               string stName,
                                                               ref SSvPilotChipTicketList[] target,
                                                               ref System.Text.StringBuilder stringBuilder)
    {
        // Flat list of pilot chip ticket dictionaries; a list of n elements yields n records, each
        // parsed by the same core.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj = (List<object>)dictionary[stName];
            target = new SSvPilotChipTicketList[listObj.Count];
            int listIndex = 0;
            foreach (object listObjTmp in listObj)
            {
                target[listIndex] = new SSvPilotChipTicketList();
                Dictionary<string, object> subDict = (Dictionary<string, object>)listObjTmp;
                ParseStruct_SSvPilotChipTicketList_Core(subDict, ref target[listIndex], ref stringBuilder);
                ++listIndex;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // 階層付き配列→SSvPilotChipTicketList型の配列の配列
    // 配列内のインデックス目に検索したキーを持つ値の配列があれば取得する
    // サーバーが内部で保持してるデータに合わせて配列のレイアウトをサーバーで行ったもの
    // 構造体[0] 階層0の配列
    // 構造体[1] 構造体[0]の子供とする
    // 構造体[2] 構造体[0]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[2]の子供とする
    //--------------------------------------------------------------------------------
    public static void ParseStructArrayArray_SSvPilotChipTicketList(Dictionary<string, object> dictionary,
                                                                    string stName,
                                                                    ref SSvPilotChipTicketList[][] target,
                                                                    ref System.Text.StringBuilder stringBuilder)
    {
        // Jagged pilot chip ticket lists. Example: [[a], [b, c], []] gives three rows of 1, 2 and
        // 0 records.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj0 = (List<object>)dictionary[stName];
            target = new SSvPilotChipTicketList[listObj0.Count][];
            int listIndex0 = 0;
            foreach (List<object> listObj1 in listObj0)
            {
                // A row whose inner list is empty becomes a zero-length array, not null.
                target[listIndex0] = new SSvPilotChipTicketList[listObj1.Count];
                int listIndex1 = 0;
                foreach (object listIn1ObjTmp in listObj1)
                {
                    target[listIndex0][listIndex1] = new SSvPilotChipTicketList();
                    Dictionary<string, object> subDict = (Dictionary<string, object>)listIn1ObjTmp;
                    // Leaf fields are written in place through the ref to the array slot.
                    ParseStruct_SSvPilotChipTicketList_Core(subDict,
                                                            ref target[listIndex0][listIndex1],
                                                            ref stringBuilder);
                    ++listIndex1;
                }
                ++listIndex0;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvChipUnitList型のコア解析関数
    //--------------------------------------------------------------------------------
    static void ParseStruct_SSvChipUnitList_Core(Dictionary<string, object> dictionary,
                                                 ref SSvChipUnitList target,
                                                 ref System.Text.StringBuilder stringBuilder)
    {
        // Reads ten keys for one chip unit entry; it shares id, base_id, group_id, name, num,
        // limit, remain and sort with the ticket unit core but has item_type and chip_num where
        // that core has ticket_num and publicity.
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "base_id", ref target.base_id, ref stringBuilder);
        ParseInt(dictionary, "group_id", ref target.group_id, ref stringBuilder);
        ParseInt(dictionary, "item_type", ref target.item_type, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
        ParseInt(dictionary, "chip_num", ref target.chip_num, ref stringBuilder);
        // limit again goes through ParseLong, the only read in this core that is neither ParseInt
        // nor ParseString.
        ParseLong(dictionary, "limit", ref target.limit, ref stringBuilder);
        ParseInt(dictionary, "remain", ref target.remain, ref stringBuilder);
        ParseInt(dictionary, "sort", ref target.sort, ref stringBuilder);
    }
    //--------------------------------------------------------------------------------
    // SSvChipUnitList型の解析
    //--------------------------------------------------------------------------------
    public static void ParseStruct_SSvChipUnitList(Dictionary<string, object> dictionary,
                                                   string stName,
                                                   ref SSvChipUnitList target,
                                                   ref System.Text.StringBuilder stringBuilder)
    {
        // Single chip unit record under stName; a missing key leaves target as passed.
        if (dictionary.ContainsKey(stName))
        {
            // New record first, then the core fills it in place.
            target = new SSvChipUnitList();
            Dictionary<string, object> subDict = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvChipUnitList_Core(subDict, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvChipUnitList型の配列解析
    //--------------------------------------------------------------------------------
    public static void ParseStructArray_SSvChipUnitList(Dictionary<string, object> dictionary,
                                                        string stName,
                                                        ref SSvChipUnitList[] target,
                                                        ref System.Text.StringBuilder stringBuilder)
    {
        // Flat list of chip unit dictionaries, kept in list order.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj = (List<object>)dictionary[stName];
            // Length comes from Count, so an empty list yields an empty array.
            target = new SSvChipUnitList[listObj.Count];
            int listIndex = 0;
            foreach (object listObjTmp in listObj)
            {
                target[listIndex] = new SSvChipUnitList();
                Dictionary<string, object> subDict = (Dictionary<string, object>)listObjTmp;
                ParseStruct_SSvChipUnitList_Core(subDict, ref target[listIndex], ref stringBuilder);
                ++listIndex;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // 階層付き配列→SSvChipUnitList型の配列の配列
    // 配列内のインデックス目に検索したキーを持つ値の配列があれば取得する
    // サーバーが内部で保持してるデータに合わせて配列のレイアウトをサーバーで行ったもの
    // 構造体[0] 階層0の配列
    // 構造体[1] 構造体[0]の子供とする
    // 構造体[2] 構造体[0]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[2]の子供とする
    //--------------------------------------------------------------------------------
    public static void ParseStructArrayArray_SSvChipUnitList(Dictionary<string, object> dictionary,
                                                             string stName,
                                                             ref SSvChipUnitList[][] target,
                                                             ref System.Text.StringBuilder stringBuilder)
    {
        // Jagged chip unit lists, rows built in outer list order.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj0 = (List<object>)dictionary[stName];
            target = new SSvChipUnitList[listObj0.Count][];
            int listIndex0 = 0;
            // The typed foreach casts each outer element; a non-list element throws
            // InvalidCastException after earlier rows are already in target.
            foreach (List<object> listObj1 in listObj0)
            {
                target[listIndex0] = new SSvChipUnitList[listObj1.Count];
                int listIndex1 = 0;
                foreach (object listIn1ObjTmp in listObj1)
                {
                    target[listIndex0][listIndex1] = new SSvChipUnitList();
                    Dictionary<string, object> subDict = (Dictionary<string, object>)listIn1ObjTmp;
                    ParseStruct_SSvChipUnitList_Core(subDict,
                                                     ref target[listIndex0][listIndex1],
                                                     ref stringBuilder);
                    ++listIndex1;
                }
                ++listIndex0;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvGachaProb型のコア解析関数
    //--------------------------------------------------------------------------------
    static void ParseStruct_SSvGachaProb_Core(Dictionary<string, object> dictionary,
                                              ref SSvGachaProb target,
                                              ref System.Text.StringBuilder stringBuilder)
    {
        // Reads one gacha probability record: num, six rate values ssr, sr, r, uc, c and i through
        // ParseFloat, then the unit and item arrays from keys of this same dictionary. The nested
        // arrays make each probability record carry its own per-unit and per-item lists.
        ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
        // ParseFloat pins the rate fields to the type its ref parameter takes; the six rates are
        // stored as read, each independent of the others.
        ParseFloat(dictionary, "ssr", ref target.ssr, ref stringBuilder);
        ParseFloat(dictionary, "sr", ref target.sr, ref stringBuilder);
        ParseFloat(dictionary, "r", ref target.r, ref stringBuilder);
        ParseFloat(dictionary, "uc", ref target.uc, ref stringBuilder);
        ParseFloat(dictionary, "c", ref target.c, ref stringBuilder);
        ParseFloat(dictionary, "i", ref target.i, ref stringBuilder);
        // A missing unit key appends "convert error unit" to the same builder used by the outer
        // wrappers, with no hint of which probability record it belongs to, and target.unit keeps
        // the new record's initial value.
        ParseStructArray_SSvUnitProb(dictionary, "unit", ref target.unit, ref stringBuilder);
        // Each element of the item list is parsed by the SSvItemProb core; a malformed element
        // throws out of this core and out of whichever wrapper started the parse.
        ParseStructArray_SSvItemProb(dictionary, "item", ref target.item, ref stringBuilder);
    }
    //--------------------------------------------------------------------------------
    // SSvGachaProb型の解析
    //--------------------------------------------------------------------------------
    public static void ParseStruct_SSvGachaProb(Dictionary<string, object> dictionary,
                                                string stName,
                                                ref SSvGachaProb target,
                                                ref System.Text.StringBuilder stringBuilder)
    {
        // Single probability record under stName, including its nested unit and item arrays.
        if (dictionary.ContainsKey(stName))
        {
            // The fresh record's unit and item fields are then set by the nested array wrappers
            // or, when their keys are absent, left as initialized.
            target = new SSvGachaProb();
            Dictionary<string, object> subDict = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGachaProb_Core(subDict, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvGachaProb型の配列解析
    //--------------------------------------------------------------------------------
    public static void ParseStructArray_SSvGachaProb(Dictionary<string, object> dictionary,
                                                     string stName,
                                                     ref SSvGachaProb[] target,
                                                     ref System.Text.StringBuilder stringBuilder)
    {
        // Flat list of probability records; each element triggers two nested array parses, so a
        // list of 3 records with 4 units and 2 items each builds 3 + 12 + 6 = 21 records in total.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj = (List<object>)dictionary[stName];
            target = new SSvGachaProb[listObj.Count];
            int listIndex = 0;
            foreach (object listObjTmp in listObj)
            {
                target[listIndex] = new SSvGachaProb();
                Dictionary<string, object> subDict = (Dictionary<string, object>)listObjTmp;
                // The ref into the array slot lets the nested wrappers assign unit and item
                // directly on the stored record.
                ParseStruct_SSvGachaProb_Core(subDict, ref target[listIndex], ref stringBuilder);
                ++listIndex;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // 階層付き配列→SSvGachaProb型の配列の配列
    // 配列内のインデックス目に検索したキーを持つ値の配列があれば取得する
    // サーバーが内部で保持してるデータに合わせて配列のレイアウトをサーバーで行ったもの
    // 構造体[0] 階層0の配列
    // 構造体[1] 構造体[0]の子供とする
    // 構造体[2] 構造体[0]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[2]の子供とする
    //--------------------------------------------------------------------------------
    public static void ParseStructArrayArray_SSvGachaProb(Dictionary<string, object> dictionary,
                                                          string stName,
                                                          ref SSvGachaProb[][] target,
                                                          ref System.Text.StringBuilder stringBuilder)
    {
        // Two-level lists of probability records; a leaf here sits two list levels deep, and its
        // own unit and item records sit one list level further.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj0 = (List<object>)dictionary[stName];
            target = new SSvGachaProb[listObj0.Count][];
            int listIndex0 = 0;
            // Outer elements are cast to List<object> one by one; a throw here leaves earlier rows
            // populated and later row slots null.
            foreach (List<object> listObj1 in listObj0)
            {
                target[listIndex0] = new SSvGachaProb[listObj1.Count];
                int listIndex1 = 0;
                foreach (object listIn1ObjTmp in listObj1)
                {
                    target[listIndex0][listIndex1] = new SSvGachaProb();
                    Dictionary<string, object> subDict = (Dictionary<string, object>)listIn1ObjTmp;
                    ParseStruct_SSvGachaProb_Core(subDict,
                                                  ref target[listIndex0][listIndex1],
                                                  ref stringBuilder);
                    ++listIndex1;
                }
                ++listIndex0;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvUnitProb型のコア解析関数
    //--------------------------------------------------------------------------------
    static void ParseStruct_SSvUnitProb_Core(Dictionary<string, object> dictionary,
                                             ref SSvUnitProb target,
                                             ref System.Text.StringBuilder stringBuilder)
    {
        // Reads id and prob for one unit probability entry; prob goes through ParseString, so the
        // field holds text rather than going through ParseFloat as the rates in the SSvGachaProb
        // core do.
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseString(dictionary, "prob", ref target.prob, ref stringBuilder);
    }
    //--------------------------------------------------------------------------------
    // SSvUnitProb型の解析
    //--------------------------------------------------------------------------------
    public static void ParseStruct_SSvUnitProb(Dictionary<string, object> dictionary,
                                               string stName,
                                               ref SSvUnitProb target,
                                               ref System.Text.StringBuilder stringBuilder)
    {
        // Single unit probability record under stName.
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvUnitProb();
            Dictionary<string, object> subDict = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvUnitProb_Core(subDict, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvUnitProb型の配列解析
    //--------------------------------------------------------------------------------
    public static void ParseStructArray_SSvUnitProb(Dictionary<string, object> dictionary,
                                                    string stName,
                                                    ref SSvUnitProb[] target,
                                                    ref System.Text.StringBuilder stringBuilder)
    {
        // Flat unit probability list; this is the wrapper the SSvGachaProb core calls with the
        // "unit" key.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj = (List<object>)dictionary[stName];
            target = new SSvUnitProb[listObj.Count];
            int listIndex = 0;
            foreach (object listObjTmp in listObj)
            {
                target[listIndex] = new SSvUnitProb();
                Dictionary<string, object> subDict = (Dictionary<string, object>)listObjTmp;
                ParseStruct_SSvUnitProb_Core(subDict, ref target[listIndex], ref stringBuilder);
                ++listIndex;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // 階層付き配列→SSvUnitProb型の配列の配列
    // 配列内のインデックス目に検索したキーを持つ値の配列があれば取得する
    // サーバーが内部で保持してるデータに合わせて配列のレイアウトをサーバーで行ったもの
    // 構造体[0] 階層0の配列
    // 構造体[1] 構造体[0]の子供とする
    // 構造体[2] 構造体[0]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[2]の子供とする
    //--------------------------------------------------------------------------------
    public static void ParseStructArrayArray_SSvUnitProb(Dictionary<string, object> dictionary,
                                                         string stName,
                                                         ref SSvUnitProb[][] target,
                                                         ref System.Text.StringBuilder stringBuilder)
    {
        // Two-level unit probability lists, copied position for position.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj0 = (List<object>)dictionary[stName];
            target = new SSvUnitProb[listObj0.Count][];
            int listIndex0 = 0;
            foreach (List<object> listObj1 in listObj0)
            {
                target[listIndex0] = new SSvUnitProb[listObj1.Count];
                int listIndex1 = 0;
                foreach (object listIn1ObjTmp in listObj1)
                {
                    target[listIndex0][listIndex1] = new SSvUnitProb();
                    Dictionary<string, object> subDict = (Dictionary<string, object>)listIn1ObjTmp;
                    ParseStruct_SSvUnitProb_Core(subDict,
                                                 ref target[listIndex0][listIndex1],
                                                 ref stringBuilder);
                    ++listIndex1;
                }
                ++listIndex0;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvItemProb型のコア解析関数
    //--------------------------------------------------------------------------------
    static void ParseStruct_SSvItemProb_Core(Dictionary<string, object> dictionary,
                                             ref SSvItemProb target,
                                             ref System.Text.StringBuilder stringBuilder)
    {
        // Reads id, prob and cnt for one item probability entry; as in the unit entry, prob is
        // read as a string while cnt goes through ParseInt.
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseString(dictionary, "prob", ref target.prob, ref stringBuilder);
        ParseInt(dictionary, "cnt", ref target.cnt, ref stringBuilder);
    }
    //--------------------------------------------------------------------------------
    // SSvItemProb型の解析
    //--------------------------------------------------------------------------------
    public static void ParseStruct_SSvItemProb(Dictionary<string, object> dictionary,
                                               string stName,
                                               ref SSvItemProb target,
                                               ref System.Text.StringBuilder stringBuilder)
    {
        // Single item probability record under stName.
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvItemProb();
            Dictionary<string, object> subDict = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvItemProb_Core(subDict, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvItemProb型の配列解析
    //--------------------------------------------------------------------------------
    public static void ParseStructArray_SSvItemProb(Dictionary<string, object> dictionary,
                                                    string stName,
                                                    ref SSvItemProb[] target,
                                                    ref System.Text.StringBuilder stringBuilder)
    {
        // Flat item probability list; the SSvGachaProb core reaches this wrapper with the "item"
        // key.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj = (List<object>)dictionary[stName];
            // An empty item list gives a zero-length array, which differs from the missing-key
            // case that leaves target untouched.
            target = new SSvItemProb[listObj.Count];
            int listIndex = 0;
            foreach (object listObjTmp in listObj)
            {
                target[listIndex] = new SSvItemProb();
                Dictionary<string, object> subDict = (Dictionary<string, object>)listObjTmp;
                ParseStruct_SSvItemProb_Core(subDict, ref target[listIndex], ref stringBuilder);
                ++listIndex;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // 階層付き配列→SSvItemProb型の配列の配列
    // 配列内のインデックス目に検索したキーを持つ値の配列があれば取得する
    // サーバーが内部で保持してるデータに合わせて配列のレイアウトをサーバーで行ったもの
    // 構造体[0] 階層0の配列
    // 構造体[1] 構造体[0]の子供とする
    // 構造体[2] 構造体[0]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[2]の子供とする
    //--------------------------------------------------------------------------------
    public static void ParseStructArrayArray_SSvItemProb(Dictionary<string, object> dictionary,
                                                         string stName,
                                                         ref SSvItemProb[][] target,
                                                         ref System.Text.StringBuilder stringBuilder)
    {
        // Two-level item probability lists.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj0 = (List<object>)dictionary[stName];
            target = new SSvItemProb[listObj0.Count][];
            int listIndex0 = 0;
            // Typed foreach cast on each outer element; inner lists may be empty.
            foreach (List<object> listObj1 in listObj0)
            {
                target[listIndex0] = new SSvItemProb[listObj1.Count];
                int listIndex1 = 0;
                foreach (object listIn1ObjTmp in listObj1)
                {
                    target[listIndex0][listIndex1] = new SSvItemProb();
                    Dictionary<string, object> subDict = (Dictionary<string, object>)listIn1ObjTmp;
                    ParseStruct_SSvItemProb_Core(subDict,
                                                 ref target[listIndex0][listIndex1],
                                                 ref stringBuilder);
                    ++listIndex1;
                }
                ++listIndex0;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvGachaStepup型のコア解析関数
    //--------------------------------------------------------------------------------
    static void ParseStruct_SSvGachaStepup_Core(Dictionary<string, object> dictionary,
                                                ref SSvGachaStepup target,
                                                ref System.Text.StringBuilder stringBuilder)
    {
        // Reads only id and seq for one step-up entry.
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "seq", ref target.seq, ref stringBuilder);
    }
    //--------------------------------------------------------------------------------
    // SSvGachaStepup型の解析
    //--------------------------------------------------------------------------------
    public static void ParseStruct_SSvGachaStepup(Dictionary<string, object> dictionary,
                                                  string stName,
                                                  ref SSvGachaStepup target,
                                                  ref System.Text.StringBuilder stringBuilder)
    {
        // Single step-up record under stName.
        if (dictionary.ContainsKey(stName))
        {
            // New record first; the caller's previous value is discarded.
            target = new SSvGachaStepup();
            Dictionary<string, object> subDict = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGachaStepup_Core(subDict, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvGachaStepup型の配列解析
    //--------------------------------------------------------------------------------
    public static void ParseStructArray_SSvGachaStepup(Dictionary<string, object> dictionary,
                                                       string stName,
                                                       ref SSvGachaStepup[] target,
                                                       ref System.Text.StringBuilder stringBuilder)
    {
        // Flat list of step-up entries, kept in list order so target[i] matches element i.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj = (List<object>)dictionary[stName];
            target = new SSvGachaStepup[listObj.Count];
            int listIndex = 0;
            foreach (object listObjTmp in listObj)
            {
                target[listIndex] = new SSvGachaStepup();
                Dictionary<string, object> subDict = (Dictionary<string, object>)listObjTmp;
                ParseStruct_SSvGachaStepup_Core(subDict, ref target[listIndex], ref stringBuilder);
                ++listIndex;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // 階層付き配列→SSvGachaStepup型の配列の配列
    // 配列内のインデックス目に検索したキーを持つ値の配列があれば取得する
    // サーバーが内部で保持してるデータに合わせて配列のレイアウトをサーバーで行ったもの
    // 構造体[0] 階層0の配列
    // 構造体[1] 構造体[0]の子供とする
    // 構造体[2] 構造体[0]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[2]の子供とする
    //--------------------------------------------------------------------------------
    public static void ParseStructArrayArray_SSvGachaStepup(Dictionary<string, object> dictionary,
                                                            string stName,
                                                            ref SSvGachaStepup[][] target,
                                                            ref System.Text.StringBuilder stringBuilder)
    {
        // Two-level step-up lists; for example [[s1, s2], [s3]] gives rows of 2 and 1 records.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj0 = (List<object>)dictionary[stName];
            target = new SSvGachaStepup[listObj0.Count][];
            int listIndex0 = 0;
            foreach (List<object> listObj1 in listObj0)
            {
                target[listIndex0] = new SSvGachaStepup[listObj1.Count];
                int listIndex1 = 0;
                foreach (object listIn1ObjTmp in listObj1)
                {
                    target[listIndex0][listIndex1] = new SSvGachaStepup();
                    Dictionary<string, object> subDict = (Dictionary<string, object>)listIn1ObjTmp;
                    ParseStruct_SSvGachaStepup_Core(subDict,
                                                    ref target[listIndex0][listIndex1],
                                                    ref stringBuilder);
                    ++listIndex1;
                }
                ++listIndex0;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvGroupGachaData型のコア解析関数
    //--------------------------------------------------------------------------------
    static void ParseStruct_SSvGroupGachaData_Core(Dictionary<string, object> dictionary,
                                                   ref SSvGroupGachaData target,
                                                   ref System.Text.StringBuilder stringBuilder)
    {
        // Reads gg_id, cnt and type for one group gacha entry.
        ParseInt(dictionary, "gg_id", ref target.gg_id, ref stringBuilder);
        ParseInt(dictionary, "cnt", ref target.cnt, ref stringBuilder);
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
    }
    //--------------------------------------------------------------------------------
    // SSvGroupGachaData型の解析
    //--------------------------------------------------------------------------------
    public static void ParseStruct_SSvGroupGachaData(Dictionary<string, object> dictionary,
                                                     string stName,
                                                     ref SSvGroupGachaData target,
                                                     ref System.Text.StringBuilder stringBuilder)
    {
        // Single group gacha record under stName.
        if (dictionary.ContainsKey(stName))
        {
            target = new SSvGroupGachaData();
            Dictionary<string, object> subDict = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGroupGachaData_Core(subDict, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvGroupGachaData型の配列解析
    //--------------------------------------------------------------------------------
    public static void ParseStructArray_SSvGroupGachaData(Dictionary<string, object> dictionary,
                                                          string stName,
                                                          ref SSvGroupGachaData[] target,
                                                          ref System.Text.StringBuilder stringBuilder)
    {
        // Flat list of group gacha entries.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj = (List<object>)dictionary[stName];
            // Array length is fixed by Count before any element is read.
            target = new SSvGroupGachaData[listObj.Count];
            int listIndex = 0;
            foreach (object listObjTmp in listObj)
            {
                target[listIndex] = new SSvGroupGachaData();
                Dictionary<string, object> subDict = (Dictionary<string, object>)listObjTmp;
                ParseStruct_SSvGroupGachaData_Core(subDict, ref target[listIndex], ref stringBuilder);
                ++listIndex;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // 階層付き配列→SSvGroupGachaData型の配列の配列
    // 配列内のインデックス目に検索したキーを持つ値の配列があれば取得する
    // サーバーが内部で保持してるデータに合わせて配列のレイアウトをサーバーで行ったもの
    // 構造体[0] 階層0の配列
    // 構造体[1] 構造体[0]の子供とする
    // 構造体[2] 構造体[0]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[1]の子供とする
    // 構造体[3] 構造体[2]の子供とする
    //--------------------------------------------------------------------------------
    public static void ParseStructArrayArray_SSvGroupGachaData(Dictionary<string, object> dictionary,
                                                               string stName,
                                                               ref SSvGroupGachaData[][] target,
                                                               ref System.Text.StringBuilder stringBuilder)
    {
        // Two-level group gacha lists.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj0 = (List<object>)dictionary[stName];
            target = new SSvGroupGachaData[listObj0.Count][];
            int listIndex0 = 0;
            foreach (List<object> listObj1 in listObj0)
            {
                target[listIndex0] = new SSvGroupGachaData[listObj1.Count];
                int listIndex1 = 0;
                foreach (object listIn1ObjTmp in listObj1)
                {
                    target[listIndex0][listIndex1] = new SSvGroupGachaData();
                    Dictionary<string, object> subDict = (Dictionary<string, object>)listIn1ObjTmp;
                    ParseStruct_SSvGroupGachaData_Core(subDict,
                                                       ref target[listIndex0][listIndex1],
                                                       ref stringBuilder);
                    ++listIndex1;
                }
                ++listIndex0;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvGachaStepupInfo型のコア解析関数
    //--------------------------------------------------------------------------------
    static void ParseStruct_SSvGachaStepupInfo_Core(Dictionary<string, object> dictionary,
                                                    ref SSvGachaStepupInfo target,
                                                    ref System.Text.StringBuilder stringBuilder)
    {
        // Reads one step-up info record from sgid, url, step_info, is_no_bonus and note; step_info
        // is a nested array filled by a separate array wrapper from this same dictionary, so each
        // record carries its own array.
        ParseInt(dictionary, "sgid", ref target.sgid, ref stringBuilder);
        ParseString(dictionary, "url", ref target.url, ref stringBuilder);
        ParseStructArray_SSvGachaStepInfo(dictionary,
                                          "step_info",
                                          ref target.step_info,
                                          ref stringBuilder);
        // is_no_bonus is the only ParseByte read in this file, so its field type must match that
        // helper's ref parameter exactly.
        ParseByte(dictionary, "is_no_bonus", ref target.is_no_bonus, ref stringBuilder);
        ParseString(dictionary, "note", ref target.note, ref stringBuilder);
    }
    //--------------------------------------------------------------------------------
    // SSvGachaStepupInfo型の解析
    //--------------------------------------------------------------------------------
    public static void ParseStruct_SSvGachaStepupInfo(Dictionary<string, object> dictionary,
                                                      string stName,
                                                      ref SSvGachaStepupInfo target,
                                                      ref System.Text.StringBuilder stringBuilder)
    {
        // Single step-up info record under stName, with its nested step_info array.
        if (dictionary.ContainsKey(stName))
        {
            // Fresh record before filling, so a step_info array from an earlier parse into the
            // same variable is not kept.
            target = new SSvGachaStepupInfo();
            Dictionary<string, object> subDict = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGachaStepupInfo_Core(subDict, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    //--------------------------------------------------------------------------------
    // SSvGachaStepupInfo型の配列解析
    //--------------------------------------------------------------------------------
    public static void ParseStructArray_SSvGachaStepupInfo(Dictionary<string, object> dictionary,
                                                           string stName,
                                                           ref SSvGachaStepupInfo[] target,
                                                           ref System.Text.StringBuilder stringBuilder)
    {
        // Flat list of step-up info dictionaries; each element runs its own nested step_info
        // parse.
        if (dictionary.ContainsKey(stName))
        {
            List<object> listObj = (List<object>)dictionary[stName];
            // Zero-length array for an empty list; the loop below does not run.
            target = new SSvGachaStepupInfo[listObj.Count];
            int listIndex = 0;
            foreach (object listObjTmp in listObj)
            {
                target[listIndex] = new SSvGachaStepupInfo();
                Dictionary<string, object> subDict = (Dictionary<string, object>)listObjTmp;
                // Each record is filled in place through the ref into its array slot.
                ParseStruct_SSvGachaStepupInfo_Core(subDict, ref target[listIndex], ref stringBuilder);
                ++listIndex;
            }
        }
        else
        {
            // As in every wrapper here, a missing key only appends a line and leaves target as
            // passed.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
}
