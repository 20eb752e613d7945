/*
 * Turns already-decoded server data, held as nested Dictionary<string, object> records and
 * List<object> arrays, into typed SSv* objects for premium bonuses, reward prizes, guild members,
 * join requests, guilds, guild grades, arena match data, arena logs and purchase products. For
 * each type a private Core method copies the fields of one record, key by key, through ParseInt,
 * ParseLong, ParseString or a nested array parser. Public wrappers look up a key in the parent
 * dictionary and feed the value to Core as a single record, a flat array or a jagged array. One
 * StringBuilder, passed by ref through every call, collects "convert error" lines for keys that
 * are absent. The data shape itself is not checked: a value of the wrong kind throws.
 */
#pragma warning disable 0108
#pragma warning disable 0114
#pragma warning disable 0219

/*
このファイルは通信・ファイル読み込みのヘルパー関数です
コードジェネレータにより自動生成されました
このファイルは手動で再変更せずに、
「SpreadSheetToCode.xlsm」マクロを使って再生成してご使用下さい
*/

public partial class ServerResponseParseHelper {
    // 構造体SSvPremiumBonusの配列を解析します
    public static void ParseStructArray_SSvPremiumBonus(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvPremiumBonus[] target, ref System.Text.StringBuilder stringBuilder)
    {
        // The caller's target is replaced only when stName is present as a key. When the key is
        // absent, target keeps whatever array the caller passed in, possibly null. One "convert
        // error" line is added to the shared builder and the method returns normally without
        // throwing.
        if( dictionary.ContainsKey(stName) ) {		
            // The value must be a List<object>. A dictionary or scalar stored under stName makes
            // this cast throw InvalidCastException, which is not caught here. A null value passes
            // the cast, but the Count read on the next line then throws NullReferenceException.
            System.Collections.Generic.List<object> stArray = (System.Collections.Generic.List<object>)dictionary[stName];
            // The new array has exactly as many slots as the list has entries, in list order. An
            // empty list therefore yields a zero-length array and logs nothing, which the caller
            // cannot tell apart from a list whose entries were all parsed.
            target = new SSvPremiumBonus[stArray.Count];
            // foreach gives no index, so iCnt tracks which slot to fill. It advances once per
            // element and ends equal to stArray.Count when every element parses.
            int iCnt = 0;
            foreach(object stObj in stArray) {
                // Each slot receives a fresh instance before Core runs. Core writes into this
                // instance and never allocates one itself, so every element starts from default
                // field values.
                target[iCnt] = new SSvPremiumBonus();
                // Each list element must itself be a key/value record. If element three of five is
                // some other type, this cast throws after slots zero to two are filled. Slots
                // three and four are left at their defaults, and the exception propagates out of
                // the caller's parse.
                System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)stObj;
                // target[iCnt] is passed by ref so Core fills the array slot directly. The same
                // builder goes down the chain, so messages from per-field helpers land in the same
                // log as this method's own.
                ParseStruct_SSvPremiumBonus_Core(dictionarySt, ref target[iCnt], ref stringBuilder); // 解析実行
                iCnt++;
            }
        }
        else {
            // The message is the fixed prefix followed by the key, for example "convert error
            // bonus_list" when stName is "bonus_list". With many lookups sharing one builder, the
            // key is the only clue to which part of the response lacked data.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvPremiumBonusの多次元構造の配列を解析します
    public static void ParseStructArrayArray_SSvPremiumBonus(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvPremiumBonus[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        // A jagged variant that expects a list of lists. Input [[a, b], [c]] gives target.Length
        // == 2, target[0].Length == 2 and target[1].Length == 1, so rows may differ in length. A
        // missing key is handled as in the flat version: target is untouched and one error line is
        // logged.
        if( dictionary.ContainsKey(stName) ) {		
            System.Collections.Generic.List<object> stArrayList = (System.Collections.Generic.List<object>)dictionary[stName];
            // Only the outer dimension is sized here, leaving each row null. Each row is allocated
            // inside the loop once its inner list, and so its length, is in hand.
            target = new SSvPremiumBonus[stArrayList.Count][];
            int iCntLine = 0;
            // The explicit List<object> type on the loop variable casts every outer element. A row
            // that is a single record rather than a list throws InvalidCastException, leaving that
            // row and all later rows null.
            foreach(System.Collections.Generic.List<object> stArreay in stArrayList) {
                // The row length comes from its own inner list. An empty inner list produces a
                // zero-length row, not a null one.
                target[iCntLine]  = new SSvPremiumBonus[stArreay.Count];
                // iCnt restarts at zero for every row, while iCntLine keeps counting rows.
                // Together they address cell [row][column] in the same order the server listed
                // them.
                int iCnt = 0;
                foreach(object stObj in stArreay) {
                    target[iCntLine][iCnt] = new SSvPremiumBonus();
                    System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)stObj;
                    // Each cell goes through the same Core as the flat and single-record parsers,
                    // so an element parses identically whether it arrives alone, in a list or in a
                    // list of lists.
                    ParseStruct_SSvPremiumBonus_Core(dictionarySt, ref target[iCntLine][iCnt], ref stringBuilder); // 解析実行
                    iCnt++;
                }
                // The row index advances only after the inner loop has filled the whole row.
                // Moving this inside the inner loop would skip rows and run past the outer array.
                iCntLine++;
            }
        }
        else {
            // The jagged target stays exactly as the caller passed it. Callers that need to know
            // whether data arrived must inspect the builder or pre-set target to null.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvRewardPrizeのうちCoreのみを解析します
    private static void ParseStruct_SSvRewardPrize_Core(
            System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvRewardPrize target
        , ref System.Text.StringBuilder stringBuilder)
    {
        // Copies the eight keys of one reward record into a caller-allocated target, in the order
        // written. Core does not test whether keys exist: each read goes to a helper chosen by the
        // field's type, sharing the dictionary and builder. The key strings must match the
        // server's field names exactly.
        ParseString(dictionary, "msg_title", ref target.msg_title, ref stringBuilder);
        ParseString(dictionary, "msg_sub", ref target.msg_sub, ref stringBuilder);
        // prize_type, prize_id and prize_num are all read as ints. Swapping a helper here without
        // changing the field type, or the reverse, makes the call fail to compile because of the
        // ref argument.
        ParseInt(dictionary, "prize_type", ref target.prize_type, ref stringBuilder);
        ParseInt(dictionary, "prize_id", ref target.prize_id, ref stringBuilder);
        ParseInt(dictionary, "prize_num", ref target.prize_num, ref stringBuilder);
        // The vparts keys are read from the same flat record as the prize keys, not from a nested
        // object. vparts_name is a string, while vparts_rarity and vparts_equip are ints.
        ParseString(dictionary, "vparts_name", ref target.vparts_name, ref stringBuilder);
        ParseInt(dictionary, "vparts_rarity", ref target.vparts_rarity, ref stringBuilder);
        ParseInt(dictionary, "vparts_equip", ref target.vparts_equip, ref stringBuilder);
    }

    // 構造体SSvRewardPrizeを解析します
    public static void ParseStruct_SSvRewardPrize(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvRewardPrize target, ref System.Text.StringBuilder stringBuilder)
    {
        // Single-record wrapper: a new instance is created only when the key exists, so fields
        // from any earlier value of target are not carried over. When the key is missing, the old
        // value survives unchanged and an error line is logged.
        if( dictionary.ContainsKey(stName) ) {
            target = new SSvRewardPrize();
            // The value under stName must be one record (a dictionary). If the server sends a list
            // here, this cast throws, so use the array parser for list-valued keys.
            System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvRewardPrize_Core(dictionarySt, ref target, ref stringBuilder); // 解析実行
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvRewardPrizeの配列を解析します
    public static void ParseStructArray_SSvRewardPrize(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvRewardPrize[] target, ref System.Text.StringBuilder stringBuilder)
    {
        // Same flow as the SSvPremiumBonus array parser. The list under stName becomes an
        // SSvRewardPrize array of equal length, and each element is filled by
        // ParseStruct_SSvRewardPrize_Core in list order.
        if( dictionary.ContainsKey(stName) ) {		
            System.Collections.Generic.List<object> stArray = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvRewardPrize[stArray.Count];
            int iCnt = 0;
            // An element that is not a record throws on the cast below, after earlier slots have
            // already been filled.
            foreach(object stObj in stArray) {
                target[iCnt] = new SSvRewardPrize();
                System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)stObj;
                ParseStruct_SSvRewardPrize_Core(dictionarySt, ref target[iCnt], ref stringBuilder); // 解析実行
                iCnt++;
            }
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvRewardPrizeの多次元構造の配列を解析します
    public static void ParseStructArrayArray_SSvRewardPrize(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvRewardPrize[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        // Jagged SSvRewardPrize parser with the same row-then-cell walk as the SSvPremiumBonus
        // jagged version. Each row's length follows its inner list, and cells are parsed by the
        // shared reward Core.
        if( dictionary.ContainsKey(stName) ) {		
            System.Collections.Generic.List<object> stArrayList = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvRewardPrize[stArrayList.Count][];
            int iCntLine = 0;
            foreach(System.Collections.Generic.List<object> stArreay in stArrayList) {
                target[iCntLine]  = new SSvRewardPrize[stArreay.Count];
                int iCnt = 0;
                foreach(object stObj in stArreay) {
                    target[iCntLine][iCnt] = new SSvRewardPrize();
                    System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)stObj;
                    ParseStruct_SSvRewardPrize_Core(dictionarySt, ref target[iCntLine][iCnt], ref stringBuilder); // 解析実行
                    iCnt++;
                }
                iCntLine++;
            }
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvGuildMemberProfileListのうちCoreのみを解析します
    private static void ParseStruct_SSvGuildMemberProfileList_Core(
            System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvGuildMemberProfileList target
        , ref System.Text.StringBuilder stringBuilder)
    {
        // Reads 22 keys of one guild member record into a caller-allocated target. The helper is
        // chosen by field type: lasttime, join_ts, m_uid and sup_uid use ParseLong; name and
        // comment use ParseString; the other scalars use ParseInt; and emblem is a nested array.
        // Changing a field's type needs the matching helper here.
        ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseInt(dictionary, "authority", ref target.authority, ref stringBuilder);
        // lasttime and join_ts are read as longs, so the field type and the value's range must
        // both fit a 64-bit integer rather than an int.
        ParseLong(dictionary, "lasttime", ref target.lasttime, ref stringBuilder);
        ParseLong(dictionary, "join_ts", ref target.join_ts, ref stringBuilder);
        ParseInt(dictionary, "m_bid", ref target.m_bid, ref stringBuilder);
        ParseLong(dictionary, "m_uid", ref target.m_uid, ref stringBuilder);
        ParseInt(dictionary, "m_lv", ref target.m_lv, ref stringBuilder);
        ParseInt(dictionary, "m_total", ref target.m_total, ref stringBuilder);
        ParseInt(dictionary, "m_lb", ref target.m_lb, ref stringBuilder);
        ParseInt(dictionary, "p_chip_bid", ref target.p_chip_bid, ref stringBuilder);
        ParseInt(dictionary, "fcb", ref target.fcb, ref stringBuilder);
        ParseInt(dictionary, "sup_bid", ref target.sup_bid, ref stringBuilder);
        ParseLong(dictionary, "sup_uid", ref target.sup_uid, ref stringBuilder);
        ParseInt(dictionary, "i_bid", ref target.i_bid, ref stringBuilder);
        ParseInt(dictionary, "i_type", ref target.i_type, ref stringBuilder);
        ParseString(dictionary, "comment", ref target.comment, ref stringBuilder);
        ParseInt(dictionary, "en_leave", ref target.en_leave, ref stringBuilder);
        ParseInt(dictionary, "en_auth", ref target.en_auth, ref stringBuilder);
        ParseInt(dictionary, "en_prf_edit", ref target.en_prf_edit, ref stringBuilder);
        // The emblem list is looked up inside this member's own record dictionary, not the outer
        // response. It is handed to ParseStructArray_SSvEmblemList with the same builder, so each
        // member gets its own emblem array.
        ParseStructArray_SSvEmblemList(dictionary, "emblem", ref target.emblem, ref stringBuilder);
    }

    // 構造体SSvGuildMemberProfileListを解析します
    public static void ParseStruct_SSvGuildMemberProfileList(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvGuildMemberProfileList target, ref System.Text.StringBuilder stringBuilder)
    {
        // Single SSvGuildMemberProfileList wrapper. It creates a new object only when stName is
        // present, then fills it through Core, including the nested emblem array.
        if( dictionary.ContainsKey(stName) ) {
            target = new SSvGuildMemberProfileList();
            System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGuildMemberProfileList_Core(dictionarySt, ref target, ref stringBuilder); // 解析実行
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvGuildMemberProfileListの配列を解析します
    public static void ParseStructArray_SSvGuildMemberProfileList(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvGuildMemberProfileList[] target, ref System.Text.StringBuilder stringBuilder)
    {
        // Flat array of member records. The array length equals the list length, and each element
        // is parsed by ParseStruct_SSvGuildMemberProfileList_Core, including that element's own
        // emblem list.
        if( dictionary.ContainsKey(stName) ) {		
            System.Collections.Generic.List<object> stArray = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvGuildMemberProfileList[stArray.Count];
            int iCnt = 0;
            foreach(object stObj in stArray) {
                target[iCnt] = new SSvGuildMemberProfileList();
                System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)stObj;
                ParseStruct_SSvGuildMemberProfileList_Core(dictionarySt, ref target[iCnt], ref stringBuilder); // 解析実行
                iCnt++;
            }
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvGuildMemberProfileListの多次元構造の配列を解析します
    public static void ParseStructArrayArray_SSvGuildMemberProfileList(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvGuildMemberProfileList[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        // Jagged member-record parser. The outer list gives rows and each inner list gives that
        // row's members, following the same indexing as the other jagged parsers here.
        if( dictionary.ContainsKey(stName) ) {		
            System.Collections.Generic.List<object> stArrayList = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvGuildMemberProfileList[stArrayList.Count][];
            int iCntLine = 0;
            foreach(System.Collections.Generic.List<object> stArreay in stArrayList) {
                target[iCntLine]  = new SSvGuildMemberProfileList[stArreay.Count];
                int iCnt = 0;
                foreach(object stObj in stArreay) {
                    target[iCntLine][iCnt] = new SSvGuildMemberProfileList();
                    System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)stObj;
                    ParseStruct_SSvGuildMemberProfileList_Core(dictionarySt, ref target[iCntLine][iCnt], ref stringBuilder); // 解析実行
                    iCnt++;
                }
                iCntLine++;
            }
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvGuildJoinRequstListのうちCoreのみを解析します
    private static void ParseStruct_SSvGuildJoinRequstList_Core(
            System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvGuildJoinRequstList target
        , ref System.Text.StringBuilder stringBuilder)
    {
        // Reads 18 keys of one join-request record. It shares most keys with the member profile
        // Core but omits authority, join_ts, en_leave, en_auth, en_prf_edit and emblem, and reads
        // en_accept and en_reject instead. Only lasttime, m_uid and sup_uid go through ParseLong.
        ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseLong(dictionary, "lasttime", ref target.lasttime, ref stringBuilder);
        ParseInt(dictionary, "m_bid", ref target.m_bid, ref stringBuilder);
        ParseLong(dictionary, "m_uid", ref target.m_uid, ref stringBuilder);
        ParseInt(dictionary, "m_lv", ref target.m_lv, ref stringBuilder);
        ParseInt(dictionary, "m_total", ref target.m_total, ref stringBuilder);
        ParseInt(dictionary, "m_lb", ref target.m_lb, ref stringBuilder);
        ParseInt(dictionary, "p_chip_bid", ref target.p_chip_bid, ref stringBuilder);
        ParseInt(dictionary, "fcb", ref target.fcb, ref stringBuilder);
        ParseInt(dictionary, "sup_bid", ref target.sup_bid, ref stringBuilder);
        ParseLong(dictionary, "sup_uid", ref target.sup_uid, ref stringBuilder);
        ParseInt(dictionary, "i_bid", ref target.i_bid, ref stringBuilder);
        ParseInt(dictionary, "i_type", ref target.i_type, ref stringBuilder);
        ParseString(dictionary, "comment", ref target.comment, ref stringBuilder);
        // en_accept and en_reject are read as plain ints from the same flat record. They are the
        // last two reads, and nothing is nested under this record.
        ParseInt(dictionary, "en_accept", ref target.en_accept, ref stringBuilder);
        ParseInt(dictionary, "en_reject", ref target.en_reject, ref stringBuilder);
    }

    // 構造体SSvGuildJoinRequstListを解析します
    public static void ParseStruct_SSvGuildJoinRequstList(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvGuildJoinRequstList target, ref System.Text.StringBuilder stringBuilder)
    {
        // Single join-request wrapper. A present key yields a fresh object filled by Core; an
        // absent key leaves target untouched and logs "convert error" with the key.
        if( dictionary.ContainsKey(stName) ) {
            target = new SSvGuildJoinRequstList();
            System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGuildJoinRequstList_Core(dictionarySt, ref target, ref stringBuilder); // 解析実行
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvGuildJoinRequstListの配列を解析します
    public static void ParseStructArray_SSvGuildJoinRequstList(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvGuildJoinRequstList[] target, ref System.Text.StringBuilder stringBuilder)
    {
        // Flat array of join requests, built with the same count-then-fill loop as the other array
        // parsers here.
        if( dictionary.ContainsKey(stName) ) {		
            System.Collections.Generic.List<object> stArray = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvGuildJoinRequstList[stArray.Count];
            int iCnt = 0;
            foreach(object stObj in stArray) {
                target[iCnt] = new SSvGuildJoinRequstList();
                System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)stObj;
                ParseStruct_SSvGuildJoinRequstList_Core(dictionarySt, ref target[iCnt], ref stringBuilder); // 解析実行
                iCnt++;
            }
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvGuildJoinRequstListの多次元構造の配列を解析します
    public static void ParseStructArrayArray_SSvGuildJoinRequstList(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvGuildJoinRequstList[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        // Jagged array of join requests. A non-list row throws on the foreach cast, and an empty
        // inner list gives a zero-length row.
        if( dictionary.ContainsKey(stName) ) {		
            System.Collections.Generic.List<object> stArrayList = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvGuildJoinRequstList[stArrayList.Count][];
            int iCntLine = 0;
            foreach(System.Collections.Generic.List<object> stArreay in stArrayList) {
                target[iCntLine]  = new SSvGuildJoinRequstList[stArreay.Count];
                int iCnt = 0;
                foreach(object stObj in stArreay) {
                    target[iCntLine][iCnt] = new SSvGuildJoinRequstList();
                    System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)stObj;
                    ParseStruct_SSvGuildJoinRequstList_Core(dictionarySt, ref target[iCntLine][iCnt], ref stringBuilder); // 解析実行
                    iCnt++;
                }
                iCntLine++;
            }
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvGuildListのうちCoreのみを解析します
    private static void ParseStruct_SSvGuildList_Core(
            System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvGuildList target
        , ref System.Text.StringBuilder stringBuilder)
    {
        // Reads 18 keys of one guild record. Only lasttime and create_ts use ParseLong, name and
        // comment use ParseString, and the remaining 14 keys are ints. None of them is nested, so
        // this Core calls no other struct parser.
        ParseInt(dictionary, "guild_id", ref target.guild_id, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        // mem_num and max_mem_num are read independently. Nothing here checks that one fits within
        // the other, so any relation between them must be enforced elsewhere.
        ParseInt(dictionary, "mem_num", ref target.mem_num, ref stringBuilder);
        ParseInt(dictionary, "max_mem_num", ref target.max_mem_num, ref stringBuilder);
        ParseInt(dictionary, "grade", ref target.grade, ref stringBuilder);
        ParseInt(dictionary, "point", ref target.point, ref stringBuilder);
        ParseInt(dictionary, "title", ref target.title, ref stringBuilder);
        ParseInt(dictionary, "condition", ref target.condition, ref stringBuilder);
        ParseInt(dictionary, "policy", ref target.policy, ref stringBuilder);
        ParseInt(dictionary, "approve", ref target.approve, ref stringBuilder);
        ParseInt(dictionary, "c_limit", ref target.c_limit, ref stringBuilder);
        ParseLong(dictionary, "lasttime", ref target.lasttime, ref stringBuilder);
        ParseString(dictionary, "comment", ref target.comment, ref stringBuilder);
        ParseInt(dictionary, "flwr_num", ref target.flwr_num, ref stringBuilder);
        ParseInt(dictionary, "en_join_req", ref target.en_join_req, ref stringBuilder);
        ParseInt(dictionary, "en_flw", ref target.en_flw, ref stringBuilder);
        ParseInt(dictionary, "is_active", ref target.is_active, ref stringBuilder);
        ParseLong(dictionary, "create_ts", ref target.create_ts, ref stringBuilder);
    }

    // 構造体SSvGuildListを解析します
    public static void ParseStruct_SSvGuildList(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvGuildList target, ref System.Text.StringBuilder stringBuilder)
    {
        // Single guild wrapper. It replaces target with a fresh SSvGuildList only when the key is
        // present, so a missing key keeps any earlier guild value.
        if( dictionary.ContainsKey(stName) ) {
            target = new SSvGuildList();
            System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGuildList_Core(dictionarySt, ref target, ref stringBuilder); // 解析実行
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvGuildListの配列を解析します
    public static void ParseStructArray_SSvGuildList(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvGuildList[] target, ref System.Text.StringBuilder stringBuilder)
    {
        // Flat guild array. For example, a list of three guild records yields target.Length == 3,
        // with each slot filled by ParseStruct_SSvGuildList_Core.
        if( dictionary.ContainsKey(stName) ) {		
            System.Collections.Generic.List<object> stArray = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvGuildList[stArray.Count];
            int iCnt = 0;
            foreach(object stObj in stArray) {
                target[iCnt] = new SSvGuildList();
                System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)stObj;
                ParseStruct_SSvGuildList_Core(dictionarySt, ref target[iCnt], ref stringBuilder); // 解析実行
                iCnt++;
            }
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvGuildListの多次元構造の配列を解析します
    public static void ParseStructArrayArray_SSvGuildList(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvGuildList[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        // Jagged guild array. Rows and cells follow the server's list order, and each cell is
        // parsed by the shared guild Core.
        if( dictionary.ContainsKey(stName) ) {		
            System.Collections.Generic.List<object> stArrayList = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvGuildList[stArrayList.Count][];
            int iCntLine = 0;
            foreach(System.Collections.Generic.List<object> stArreay in stArrayList) {
                target[iCntLine]  = new SSvGuildList[stArreay.Count];
                int iCnt = 0;
                foreach(object stObj in stArreay) {
                    target[iCntLine][iCnt] = new SSvGuildList();
                    System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)stObj;
                    ParseStruct_SSvGuildList_Core(dictionarySt, ref target[iCntLine][iCnt], ref stringBuilder); // 解析実行
                    iCnt++;
                }
                iCntLine++;
            }
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvGuildGradeListのうちCoreのみを解析します
    private static void ParseStruct_SSvGuildGradeList_Core(
            System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvGuildGradeList target
        , ref System.Text.StringBuilder stringBuilder)
    {
        // Reads just two int keys, rank and open_point, from one grade record. It has no strings,
        // longs or nested lists.
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseInt(dictionary, "open_point", ref target.open_point, ref stringBuilder);
    }

    // 構造体SSvGuildGradeListを解析します
    public static void ParseStruct_SSvGuildGradeList(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvGuildGradeList target, ref System.Text.StringBuilder stringBuilder)
    {
        // Single grade wrapper. It follows the same present-key or log-error rule as every wrapper
        // in this file.
        if( dictionary.ContainsKey(stName) ) {
            target = new SSvGuildGradeList();
            System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGuildGradeList_Core(dictionarySt, ref target, ref stringBuilder); // 解析実行
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvGuildGradeListの配列を解析します
    public static void ParseStructArray_SSvGuildGradeList(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvGuildGradeList[] target, ref System.Text.StringBuilder stringBuilder)
    {
        // Flat grade array. A list of n grade records yields n slots, and an empty list yields a
        // zero-length array without an error line.
        if( dictionary.ContainsKey(stName) ) {		
            System.Collections.Generic.List<object> stArray = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvGuildGradeList[stArray.Count];
            int iCnt = 0;
            foreach(object stObj in stArray) {
                target[iCnt] = new SSvGuildGradeList();
                System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)stObj;
                ParseStruct_SSvGuildGradeList_Core(dictionarySt, ref target[iCnt], ref stringBuilder); // 解析実行
                iCnt++;
            }
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvGuildGradeListの多次元構造の配列を解析します
    public static void ParseStructArrayArray_SSvGuildGradeList(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvGuildGradeList[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        // Jagged grade array, parsed row by row with the two-key grade Core for every cell.
        if( dictionary.ContainsKey(stName) ) {		
            System.Collections.Generic.List<object> stArrayList = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvGuildGradeList[stArrayList.Count][];
            int iCntLine = 0;
            foreach(System.Collections.Generic.List<object> stArreay in stArrayList) {
                target[iCntLine]  = new SSvGuildGradeList[stArreay.Count];
                int iCnt = 0;
                foreach(object stObj in stArreay) {
                    target[iCntLine][iCnt] = new SSvGuildGradeList();
                    System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)stObj;
                    ParseStruct_SSvGuildGradeList_Core(dictionarySt, ref target[iCntLine][iCnt], ref stringBuilder); // 解析実行
                    iCnt++;
                }
                iCntLine++;
            }
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvGuildArenaMatchDataのうちCoreのみを解析します
    private static void ParseStruct_SSvGuildArenaMatchData_Core(
            System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvGuildArenaMatchData target
        , ref System.Text.StringBuilder stringBuilder)
    {
        // Reads 14 keys of one arena match record. lasttime is the only ParseLong read, name and
        // comment are strings, and the other 11 keys, stamina included, are ints.
        ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseString(dictionary, "comment", ref target.comment, ref stringBuilder);
        ParseInt(dictionary, "authority", ref target.authority, ref stringBuilder);
        ParseLong(dictionary, "lasttime", ref target.lasttime, ref stringBuilder);
        ParseInt(dictionary, "leader_bid", ref target.leader_bid, ref stringBuilder);
        ParseInt(dictionary, "pc_bid", ref target.pc_bid, ref stringBuilder);
        ParseInt(dictionary, "pc_personalize_id", ref target.pc_personalize_id, ref stringBuilder);
        ParseInt(dictionary, "lb", ref target.lb, ref stringBuilder);
        ParseInt(dictionary, "fcb", ref target.fcb, ref stringBuilder);
        // skl_omega and skl_xomega are read as two separate ints from this same record, in the
        // same way the arena log Core reads them.
        ParseInt(dictionary, "skl_omega", ref target.skl_omega, ref stringBuilder);
        ParseInt(dictionary, "skl_xomega", ref target.skl_xomega, ref stringBuilder);
        ParseInt(dictionary, "stamina", ref target.stamina, ref stringBuilder);
    }

    // 構造体SSvGuildArenaMatchDataを解析します
    public static void ParseStruct_SSvGuildArenaMatchData(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvGuildArenaMatchData target, ref System.Text.StringBuilder stringBuilder)
    {
        // Single arena match wrapper. The value under stName must be one record dictionary, or the
        // cast throws.
        if( dictionary.ContainsKey(stName) ) {
            target = new SSvGuildArenaMatchData();
            System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGuildArenaMatchData_Core(dictionarySt, ref target, ref stringBuilder); // 解析実行
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvGuildArenaMatchDataの配列を解析します
    public static void ParseStructArray_SSvGuildArenaMatchData(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvGuildArenaMatchData[] target, ref System.Text.StringBuilder stringBuilder)
    {
        // Flat arena match array, produced by the shared count-then-fill loop with one Core call
        // per list element.
        if( dictionary.ContainsKey(stName) ) {		
            System.Collections.Generic.List<object> stArray = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvGuildArenaMatchData[stArray.Count];
            int iCnt = 0;
            foreach(object stObj in stArray) {
                target[iCnt] = new SSvGuildArenaMatchData();
                System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)stObj;
                ParseStruct_SSvGuildArenaMatchData_Core(dictionarySt, ref target[iCnt], ref stringBuilder); // 解析実行
                iCnt++;
            }
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvGuildArenaMatchDataの多次元構造の配列を解析します
    public static void ParseStructArrayArray_SSvGuildArenaMatchData(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvGuildArenaMatchData[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        // Jagged arena match array. Rows may have different lengths, taken from each inner list.
        if( dictionary.ContainsKey(stName) ) {		
            System.Collections.Generic.List<object> stArrayList = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvGuildArenaMatchData[stArrayList.Count][];
            int iCntLine = 0;
            foreach(System.Collections.Generic.List<object> stArreay in stArrayList) {
                target[iCntLine]  = new SSvGuildArenaMatchData[stArreay.Count];
                int iCnt = 0;
                foreach(object stObj in stArreay) {
                    target[iCntLine][iCnt] = new SSvGuildArenaMatchData();
                    System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)stObj;
                    ParseStruct_SSvGuildArenaMatchData_Core(dictionarySt, ref target[iCntLine][iCnt], ref stringBuilder); // 解析実行
                    iCnt++;
                }
                iCntLine++;
            }
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvGuildArenaLogListのうちCoreのみを解析します
    private static void ParseStruct_SSvGuildArenaLogList_Core(
            System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvGuildArenaLogList target
        , ref System.Text.StringBuilder stringBuilder)
    {
        // Reads 17 keys of one arena log record. logid is the only ParseLong read, while name and
        // ts use ParseString, so ts holds whatever ParseString yields rather than a number. uid
        // and the remaining 13 keys go through ParseInt.
        ParseLong(dictionary, "logid", ref target.logid, ref stringBuilder);
        ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "uid", ref target.uid, ref stringBuilder);
        ParseInt(dictionary, "pc_bid", ref target.pc_bid, ref stringBuilder);
        ParseInt(dictionary, "pc_personalize_id", ref target.pc_personalize_id, ref stringBuilder);
        ParseInt(dictionary, "lb", ref target.lb, ref stringBuilder);
        ParseInt(dictionary, "fcb", ref target.fcb, ref stringBuilder);
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseInt(dictionary, "win_pt", ref target.win_pt, ref stringBuilder);
        ParseInt(dictionary, "rslt", ref target.rslt, ref stringBuilder);
        ParseInt(dictionary, "reve", ref target.reve, ref stringBuilder);
        ParseInt(dictionary, "medal", ref target.medal, ref stringBuilder);
        ParseInt(dictionary, "bonus", ref target.bonus, ref stringBuilder);
        // ts comes between bonus and skl_omega, and, unlike lasttime in the other records, its
        // field must be a string because ParseString writes it by ref.
        ParseString(dictionary, "ts", ref target.ts, ref stringBuilder);
        ParseInt(dictionary, "skl_omega", ref target.skl_omega, ref stringBuilder);
        ParseInt(dictionary, "skl_xomega", ref target.skl_xomega, ref stringBuilder);
    }

    // 構造体SSvGuildArenaLogListを解析します
    public static void ParseStruct_SSvGuildArenaLogList(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvGuildArenaLogList target, ref System.Text.StringBuilder stringBuilder)
    {
        // Single arena log wrapper. A fresh object is filled only when the key exists; otherwise
        // an error line is logged and target is unchanged.
        if( dictionary.ContainsKey(stName) ) {
            target = new SSvGuildArenaLogList();
            System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvGuildArenaLogList_Core(dictionarySt, ref target, ref stringBuilder); // 解析実行
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvGuildArenaLogListの配列を解析します
    public static void ParseStructArray_SSvGuildArenaLogList(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvGuildArenaLogList[] target, ref System.Text.StringBuilder stringBuilder)
    {
        // Flat arena log array. Entries keep the server's list order, so any ordering the server
        // applies survives into the array indexes.
        if( dictionary.ContainsKey(stName) ) {		
            System.Collections.Generic.List<object> stArray = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvGuildArenaLogList[stArray.Count];
            int iCnt = 0;
            foreach(object stObj in stArray) {
                target[iCnt] = new SSvGuildArenaLogList();
                System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)stObj;
                ParseStruct_SSvGuildArenaLogList_Core(dictionarySt, ref target[iCnt], ref stringBuilder); // 解析実行
                iCnt++;
            }
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvGuildArenaLogListの多次元構造の配列を解析します
    public static void ParseStructArrayArray_SSvGuildArenaLogList(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvGuildArenaLogList[][] target, ref System.Text.StringBuilder stringBuilder)
    {
        // Jagged arena log array, walked row by row with the same counters and casts as the other
        // jagged parsers.
        if( dictionary.ContainsKey(stName) ) {		
            System.Collections.Generic.List<object> stArrayList = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvGuildArenaLogList[stArrayList.Count][];
            int iCntLine = 0;
            foreach(System.Collections.Generic.List<object> stArreay in stArrayList) {
                target[iCntLine]  = new SSvGuildArenaLogList[stArreay.Count];
                int iCnt = 0;
                foreach(object stObj in stArreay) {
                    target[iCntLine][iCnt] = new SSvGuildArenaLogList();
                    System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)stObj;
                    ParseStruct_SSvGuildArenaLogList_Core(dictionarySt, ref target[iCntLine][iCnt], ref stringBuilder); // 解析実行
                    iCnt++;
                }
                iCntLine++;
            }
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvCpProductDataのうちCoreのみを解析します
    private static void ParseStruct_SSvCpProductData_Core(
            System.Collections.Generic.Dictionary<string, object> dictionary, ref SSvCpProductData target
        , ref System.Text.StringBuilder stringBuilder)
    {
        // Reads 11 keys of one product record. product_id, item_name and pr_msg use ParseString;
        // price, add_cp_buy, add_cp_free, cam_type and the three omake keys use ParseInt; and pp
        // is a nested array. product_id is kept as a string, so it is never read as a number here.
        ParseString(dictionary, "product_id", ref target.product_id, ref stringBuilder);
        ParseString(dictionary, "item_name", ref target.item_name, ref stringBuilder);
        ParseInt(dictionary, "price", ref target.price, ref stringBuilder);
        ParseInt(dictionary, "add_cp_buy", ref target.add_cp_buy, ref stringBuilder);
        ParseInt(dictionary, "add_cp_free", ref target.add_cp_free, ref stringBuilder);
        ParseString(dictionary, "pr_msg", ref target.pr_msg, ref stringBuilder);
        ParseInt(dictionary, "cam_type", ref target.cam_type, ref stringBuilder);
        ParseInt(dictionary, "omake_type", ref target.omake_type, ref stringBuilder);
        ParseInt(dictionary, "omake_cnt", ref target.omake_cnt, ref stringBuilder);
        ParseInt(dictionary, "omake_image", ref target.omake_image, ref stringBuilder);
        // The pp list is looked up inside this product's own record and parsed by
        // ParseStructArray_SSvPrize with the same builder, so each product carries its own pp
        // array.
        ParseStructArray_SSvPrize(dictionary, "pp", ref target.pp, ref stringBuilder);
    }

    // 構造体SSvCpProductDataを解析します
    public static void ParseStruct_SSvCpProductData(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvCpProductData target, ref System.Text.StringBuilder stringBuilder)
    {
        // Single product wrapper. It replaces target only when stName is present and then fills it
        // through Core, including the nested pp array.
        if( dictionary.ContainsKey(stName) ) {
            target = new SSvCpProductData();
            System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)dictionary[stName];
            ParseStruct_SSvCpProductData_Core(dictionarySt, ref target, ref stringBuilder); // 解析実行
        }
        else {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // 構造体SSvCpProductDataの配列を解析します
    public static void ParseStructArray_SSvCpProductData(
            System.Collections.Generic.Dictionary<string, object> dictionary,
            string stName, ref SSvCpProductData[] target, ref System.Text.StringBuilder stringBuilder)
    {
        // Flat product array. Each list element becomes one product, pp list included, parsed in
        // list order into an array of equal length.
        if( dictionary.ContainsKey(stName) ) {		
            System.Collections.Generic.List<object> stArray = (System.Collections.Generic.List<object>)dictionary[stName];
            target = new SSvCpProductData[stArray.Count];
            int iCnt = 0;
            foreach(object stObj in stArray) {
                target[iCnt] = new SSvCpProductData();
                System.Collections.Generic.Dictionary<string, object> dictionarySt = (System.Collections.Generic.Dictionary<string, object>)stObj;
                ParseStruct_SSvCpProductData_Core(dictionarySt, ref target[iCnt], ref stringBuilder); // 解析実行
                iCnt++;
            }
        }
        else {
            // An absent product key leaves the caller's array untouched and adds one "convert
            // error" line to the shared builder.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
}
