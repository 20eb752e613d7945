/*
 * Fills reply objects from a dictionary holding one decoded server reply, with one iterator per
 * reply class. Each iterator creates a StringBuilder and hands the dictionary, the target and that
 * builder to ParseClass_ServerWebResponse, then suspends. On the next step it passes each of the
 * reply's own keys to a typed helper (ParseInt, ParseLong, ParseFloat, ParseByte, ParseString,
 * ParseIntArray, ParseLongArray or a ParseStruct_ or ParseStructArray_ reader), together with a
 * ref to one target field and the same builder by ref, and suspends again. Nothing runs until the
 * first MoveNext, and every method yields exactly twice, so a full parse is two true MoveNext
 * results followed by false.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// One ParseClass_ method per reply class: the common part (res, msg, state, ...) first, then one
/// step, then each of the reply's fields under the key of its own name. The step after the common
/// part lets the caller stop on a server error before the fields are read.
/// </summary>
public partial class ServerResponseParseHelper
{
    /// <summary>AtomAtomInviteResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_AtomAtomInviteResponse(Dictionary<string, object> dictionary, AtomAtomInviteResponse target)
    {
        // The builder is created inside the iterator body, so it does not exist until the first
        // MoveNext. Each run of this method gets its own builder, which is then passed by ref to
        // every helper call in the run.
        StringBuilder stringBuilder = new StringBuilder();
        // The common-part parser gets the whole dictionary and fills the shared fields of target
        // before any reply-specific key is handled. Because the builder is passed by ref, that
        // helper may replace it, and every later call in this method would then use the
        // replacement.
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // First suspension point. After one MoveNext returns true, target holds only what the
        // common-part parser wrote, so a caller can inspect that result and stop stepping without
        // the reply's own keys ever being handled.
        yield return null;
        // The ref argument requires invite_url to be a field, not a property, whose type exactly
        // matches ParseString's parameter. If target is null and the common-part call returned
        // normally, taking this ref throws NullReferenceException on the second MoveNext.
        ParseString(dictionary, "invite_url", ref target.invite_url, ref stringBuilder);
        ParseString(dictionary, "invite_code", ref target.invite_code, ref stringBuilder);
        // Second and last suspension point. The MoveNext after this one returns false, so the
        // sequence is true (common part done), true (own fields done), false (finished).
        yield return null;
    }

    /// <summary>AtomAtomRewardResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_AtomAtomRewardResponse(Dictionary<string, object> dictionary, AtomAtomRewardResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // This is the same split point as in every other parser here. The next MoveNext fills
        // reward_id and then info_msg, in that order, within a single step.
        yield return null;
        // reward_id goes through ParseInt and info_msg through ParseString. The helper must match
        // the field's declared type exactly, because a ref argument does not allow any conversion.
        ParseInt(dictionary, "reward_id", ref target.reward_id, ref stringBuilder);
        ParseString(dictionary, "info_msg", ref target.info_msg, ref stringBuilder);
        yield return null;
    }

    /// <summary>ChatChatEntryResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_ChatChatEntryResponse(Dictionary<string, object> dictionary, ChatChatEntryResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // The key here is literally the text "key". It is passed the same way as any other field
        // name, and it is the only reply-specific value in this reply.
        ParseString(dictionary, "key", ref target.key, ref stringBuilder);
        yield return null;
    }

    /// <summary>ChatChatGroupRoomJoinResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_ChatChatGroupRoomJoinResponse(Dictionary<string, object> dictionary, ChatChatGroupRoomJoinResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // This is the only reply-specific call. room_name is read with ParseString into a field of
        // the matching string-helper type.
        ParseString(dictionary, "room_name", ref target.room_name, ref stringBuilder);
        yield return null;
    }

    /// <summary>ChatChatGroupRoomListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_ChatChatGroupRoomListResponse(Dictionary<string, object> dictionary, ChatChatGroupRoomListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // A single helper call fills the whole list field. The element type, SSvChatRoomList,
        // comes from the helper's name, not from the key. Other replies use the same key "list"
        // with other struct readers.
        ParseStructArray_SSvChatRoomList(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>ChatChatResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_ChatChatResponse(Dictionary<string, object> dictionary, ChatChatResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // The chat array is filled before interval. Both calls happen in the same step, so a
        // caller never sees one of them filled without the other.
        ParseStructArray_SSvChatList(dictionary, "chat", ref target.chat, ref stringBuilder);
        // interval is an int field written through ParseInt. In GameMultiFieldResponse and
        // GameMultiTickerResponse, keys of the same name are read the same way.
        ParseInt(dictionary, "interval", ref target.interval, ref stringBuilder);
        yield return null;
    }

    /// <summary>ChatChatStartResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_ChatChatStartResponse(Dictionary<string, object> dictionary, ChatChatStartResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // sid is read as an int. The black_list array that follows is filled by its own
        // struct-array reader with the same builder.
        ParseInt(dictionary, "sid", ref target.sid, ref stringBuilder);
        ParseStructArray_SSvChatBlackList(dictionary, "black_list", ref target.black_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>ChatChatUnfairReportResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_ChatChatUnfairReportResponse(Dictionary<string, object> dictionary, ChatChatUnfairReportResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // This reply has no keys of its own, so the second step does no work. The extra yield
        // keeps the same two-yield shape as the other parsers, so a caller can drive all of them
        // alike.
        yield return null;
        yield return null;
    }

    /// <summary>CommonAccountTransferPasswordRegistResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_CommonAccountTransferPasswordRegistResponse(Dictionary<string, object> dictionary, CommonAccountTransferPasswordRegistResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // There are no reply-specific fields. Only the common part is filled, and stepping past
        // this yield just brings the iterator to its end.
        yield return null;
        yield return null;
    }

    /// <summary>CommonAccountTransferResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_CommonAccountTransferResponse(Dictionary<string, object> dictionary, CommonAccountTransferResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // year, month and day are three separate ParseInt calls into three int fields. Nothing
        // here checks that they form a valid date.
        ParseInt(dictionary, "year", ref target.year, ref stringBuilder);
        ParseInt(dictionary, "month", ref target.month, ref stringBuilder);
        ParseInt(dictionary, "day", ref target.day, ref stringBuilder);
        yield return null;
    }

    /// <summary>CommonCheckAccountTransferResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_CommonCheckAccountTransferResponse(Dictionary<string, object> dictionary, CommonCheckAccountTransferResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // Both flags are plain ints read with ParseInt. No value range is enforced in this method.
        ParseInt(dictionary, "flag_other_platform", ref target.flag_other_platform, ref stringBuilder);
        ParseInt(dictionary, "flag_cross_platform_disabled", ref target.flag_cross_platform_disabled, ref stringBuilder);
        yield return null;
    }

    /// <summary>CommonGetUrlResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_CommonGetUrlResponse(Dictionary<string, object> dictionary, CommonGetUrlResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // cl_data_ver is read as a string, as is the key of the same name in
        // GameGetBaseDataResponse. The URL-like keys that follow are all read with ParseString as
        // well.
        ParseString(dictionary, "cl_data_ver", ref target.cl_data_ver, ref stringBuilder);
        ParseString(dictionary, "asset_bundle_url", ref target.asset_bundle_url, ref stringBuilder);
        ParseString(dictionary, "base_data_url", ref target.base_data_url, ref stringBuilder);
        ParseString(dictionary, "notice_url", ref target.notice_url, ref stringBuilder);
        ParseString(dictionary, "help_url", ref target.help_url, ref stringBuilder);
        ParseString(dictionary, "atom_url", ref target.atom_url, ref stringBuilder);
        ParseString(dictionary, "server_rev", ref target.server_rev, ref stringBuilder);
        // noah_flg is the first non-string value in this reply. It goes through ParseInt between
        // two string fields, and the order of calls has no effect on which field receives which
        // key.
        ParseInt(dictionary, "noah_flg", ref target.noah_flg, ref stringBuilder);
        ParseString(dictionary, "chat_url", ref target.chat_url, ref stringBuilder);
        // server_tm is read with ParseLong, so the field must be a long. Every reply in this file
        // that has a server_tm key uses ParseLong for it.
        ParseLong(dictionary, "server_tm", ref target.server_tm, ref stringBuilder);
        ParseInt(dictionary, "asset_schedule_use", ref target.asset_schedule_use, ref stringBuilder);
        // asset_prefix is the only struct array in this reply. Its reader gets the same dictionary
        // and builder as the scalar helpers around it.
        ParseStructArray_SSvAssetPrefix(dictionary, "asset_prefix", ref target.asset_prefix, ref stringBuilder);
        ParseInt(dictionary, "basedata_schedule_id", ref target.basedata_schedule_id, ref stringBuilder);
        // All 13 reply-specific calls above run inside one MoveNext, with no yield between them.
        yield return null;
    }

    /// <summary>DbgDbgRegistAccountResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_DbgDbgRegistAccountResponse(Dictionary<string, object> dictionary, DbgDbgRegistAccountResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // account_id is read as a string. GameRegistAccountResponse reads a key of the same name
        // with the same helper.
        ParseString(dictionary, "account_id", ref target.account_id, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaCardListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaCardListResponse(Dictionary<string, object> dictionary, GameArenaCardListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvUnit(dictionary, "unit", ref target.unit, ref stringBuilder);
        // cap is filled by ParseStruct_SSvCaptain, a single-object reader, while unit and sup use
        // ParseStructArray_ readers. The helper prefix, not the key, decides whether a field is
        // one object or an array.
        ParseStruct_SSvCaptain(dictionary, "cap", ref target.cap, ref stringBuilder);
        ParseStructArray_SSvSupport(dictionary, "sup", ref target.sup, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaDetailLogResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaDetailLogResponse(Dictionary<string, object> dictionary, GameArenaDetailLogResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // log_id uses ParseLong, so the field is a long. type and rslt, read next, are ints.
        ParseLong(dictionary, "log_id", ref target.log_id, ref stringBuilder);
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseInt(dictionary, "rslt", ref target.rslt, ref stringBuilder);
        ParseStructArray_SSvArenaDetailLogInfo(dictionary, "user_info_list", ref target.user_info_list, ref stringBuilder);
        // party_own and party_tgt share one reader, ParseStructArray_SSvArenaParty, so both fields
        // have the same element type and differ only by key.
        ParseStructArray_SSvArenaParty(dictionary, "party_own", ref target.party_own, ref stringBuilder);
        ParseStructArray_SSvArenaParty(dictionary, "party_tgt", ref target.party_tgt, ref stringBuilder);
        ParseInt(dictionary, "info_state", ref target.info_state, ref stringBuilder);
        // own_info_list and tgt_info_list also share one reader. The same nine keys in the same
        // order appear in GameGuildArenaDetailLogResponse, but editing one list does not change
        // the other.
        ParseStructArray_SSvArenaDefeatInfo(dictionary, "own_info_list", ref target.own_info_list, ref stringBuilder);
        ParseStructArray_SSvArenaDefeatInfo(dictionary, "tgt_info_list", ref target.tgt_info_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaLogResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaLogResponse(Dictionary<string, object> dictionary, GameArenaLogResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // This is the single reply field, a struct array under the key "list".
        // GameGuildArenaLogResponse reads the same key with the same reader.
        ParseStructArray_SSvArenaLogList(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaMatchListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaMatchListResponse(Dictionary<string, object> dictionary, GameArenaMatchListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // The "list" key here is read as SSvArenaMatchList elements.
        // GameArenaMatchListRivalResponse uses the same key with a different element type.
        ParseStructArray_SSvArenaMatchList(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaMatchListRivalResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaMatchListRivalResponse(Dictionary<string, object> dictionary, GameArenaMatchListRivalResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // Same key as in the match list reply, but the reader is
        // ParseStructArray_SSvArenaRivalList, so the field's element type differs.
        ParseStructArray_SSvArenaRivalList(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaMatchPlayResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaMatchPlayResponse(Dictionary<string, object> dictionary, GameArenaMatchPlayResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // These are the same three keys and helpers as in GameArenaRevengePlayResponse and
        // GameGuildArenaMatchPlayResponse: a long log_id followed by two party arrays of one
        // element type.
        ParseLong(dictionary, "log_id", ref target.log_id, ref stringBuilder);
        ParseStructArray_SSvArenaParty(dictionary, "party_own", ref target.party_own, ref stringBuilder);
        ParseStructArray_SSvArenaParty(dictionary, "party_tgt", ref target.party_tgt, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaMatchResultResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaMatchResultResponse(Dictionary<string, object> dictionary, GameArenaMatchResultResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // is_rookie comes first here. GameArenaRevengeResultResponse reads the four point and
        // medal ints that follow, but has neither is_rookie nor rookie_reward.
        ParseInt(dictionary, "is_rookie", ref target.is_rookie, ref stringBuilder);
        ParseInt(dictionary, "before_pt", ref target.before_pt, ref stringBuilder);
        ParseInt(dictionary, "after_pt", ref target.after_pt, ref stringBuilder);
        ParseInt(dictionary, "medal", ref target.medal, ref stringBuilder);
        ParseInt(dictionary, "add_medal", ref target.add_medal, ref stringBuilder);
        // rookie_reward uses the same reader as the "list" key of
        // GameArenaRookieRewardInfoResponse and the rookie_reward key of GameArenaTopResponse.
        ParseStructArray_SSvArenaRookieRewardList(dictionary, "rookie_reward", ref target.rookie_reward, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaMedalChangeExecResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaMedalChangeExecResponse(Dictionary<string, object> dictionary, GameArenaMedalChangeExecResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // get_cards and pb_cards are parsed with different struct readers. The same pair of keys
        // and readers appears in GameChipChangeSpecialUnitExecResponse and
        // GameRingChangeExecResponse.
        ParseStructArray_SSvGetCard(dictionary, "get_cards", ref target.get_cards, ref stringBuilder);
        ParseStructArray_SSvPresentCard(dictionary, "pb_cards", ref target.pb_cards, ref stringBuilder);
        // gg_id is a plain int, parsed after both card arrays.
        ParseInt(dictionary, "gg_id", ref target.gg_id, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaMedalResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaMedalResponse(Dictionary<string, object> dictionary, GameArenaMedalResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // now is read as a long before the list and the medal_num count.
        ParseLong(dictionary, "now", ref target.now, ref stringBuilder);
        ParseStructArray_SSvArenaMedalList(dictionary, "list", ref target.list, ref stringBuilder);
        ParseInt(dictionary, "medal_num", ref target.medal_num, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaPartsStrengthExecResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaPartsStrengthExecResponse(Dictionary<string, object> dictionary, GameArenaPartsStrengthExecResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "lvup", ref target.lvup, ref stringBuilder);
        ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
        // unit is a single SSvUnit object read by ParseStruct_, while list beside it is an array
        // of a different struct type.
        ParseStruct_SSvUnit(dictionary, "unit", ref target.unit, ref stringBuilder);
        ParseStructArray_SSvArenaPartsStrength(dictionary, "list", ref target.list, ref stringBuilder);
        // err is an ordinary int field filled like any other. This method only stores the value
        // and does not branch on it.
        ParseInt(dictionary, "err", ref target.err, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaPartsStrengthSelectResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaPartsStrengthSelectResponse(Dictionary<string, object> dictionary, GameArenaPartsStrengthSelectResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // m_type, and each s1 to s4 type below it, is read with ParseInt. The matching val fields
        // use ParseFloat, so the fields come in int and float pairs.
        ParseInt(dictionary, "m_type", ref target.m_type, ref stringBuilder);
        // m_val and m_up_val are float fields. A ParseInt call here would not compile against a
        // float field, because ref requires identical types.
        ParseFloat(dictionary, "m_val", ref target.m_val, ref stringBuilder);
        ParseFloat(dictionary, "m_up_val", ref target.m_up_val, ref stringBuilder);
        ParseInt(dictionary, "s1_type", ref target.s1_type, ref stringBuilder);
        ParseFloat(dictionary, "s1_val", ref target.s1_val, ref stringBuilder);
        ParseInt(dictionary, "s2_type", ref target.s2_type, ref stringBuilder);
        ParseFloat(dictionary, "s2_val", ref target.s2_val, ref stringBuilder);
        ParseInt(dictionary, "s3_type", ref target.s3_type, ref stringBuilder);
        ParseFloat(dictionary, "s3_val", ref target.s3_val, ref stringBuilder);
        ParseInt(dictionary, "s4_type", ref target.s4_type, ref stringBuilder);
        ParseFloat(dictionary, "s4_val", ref target.s4_val, ref stringBuilder);
        ParseInt(dictionary, "s_flg", ref target.s_flg, ref stringBuilder);
        ParseInt(dictionary, "prob", ref target.prob, ref stringBuilder);
        ParseInt(dictionary, "cp_prob", ref target.cp_prob, ref stringBuilder);
        ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
        ParseInt(dictionary, "n_gold", ref target.n_gold, ref stringBuilder);
        ParseInt(dictionary, "cpn_prob", ref target.cpn_prob, ref stringBuilder);
        ParseInt(dictionary, "cpn_cp_prob", ref target.cpn_cp_prob, ref stringBuilder);
        ParseInt(dictionary, "cpn_n_gold", ref target.cpn_n_gold, ref stringBuilder);
        // c_list is the only array in this reply. The 20 scalar reads around it, from m_type to
        // cp_use, all run in the same step.
        ParseStructArray_SSvCampaignList(dictionary, "c_list", ref target.c_list, ref stringBuilder);
        ParseInt(dictionary, "cp_use", ref target.cp_use, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaPartyListArenaSeihaResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaPartyListArenaSeihaResponse(Dictionary<string, object> dictionary, GameArenaPartyListArenaSeihaResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvArenaParty(dictionary, "party_own", ref target.party_own, ref stringBuilder);
        // enemy_wave uses the SSvArenaSeihaEnemyTeam reader, as in
        // GameQuestArenaSeihaPlayResponse, GameQuestVsPlayResponse and
        // GameUserPartyVsListResponse.
        ParseStructArray_SSvArenaSeihaEnemyTeam(dictionary, "enemy_wave", ref target.enemy_wave, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaPartyListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaPartyListResponse(Dictionary<string, object> dictionary, GameArenaPartyListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvArenaParty(dictionary, "party_own", ref target.party_own, ref stringBuilder);
        ParseStructArray_SSvArenaParty(dictionary, "party_tgt", ref target.party_tgt, ref stringBuilder);
        // cost_limit follows the two party arrays. GameArenaTopResponse also has a cost_limit key
        // read with ParseInt.
        ParseInt(dictionary, "cost_limit", ref target.cost_limit, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaPartyListRivalResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaPartyListRivalResponse(Dictionary<string, object> dictionary, GameArenaPartyListRivalResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvArenaParty(dictionary, "party_own", ref target.party_own, ref stringBuilder);
        // party_rival has its own reader, SSvArenaRivalParty, unlike party_tgt in the other arena
        // party replies.
        ParseStructArray_SSvArenaRivalParty(dictionary, "party_rival", ref target.party_rival, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaPartySetResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaPartySetResponse(Dictionary<string, object> dictionary, GameArenaPartySetResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // There are no reply-specific keys. The second MoveNext only passes this yield, and the
        // third returns false.
        yield return null;
        yield return null;
    }

    /// <summary>GameArenaPlayResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaPlayResponse(Dictionary<string, object> dictionary, GameArenaPlayResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // The parties here use SSvUnitParty, not SSvArenaParty as in the other arena replies, so
        // the element types are not interchangeable.
        ParseStructArray_SSvUnitParty(dictionary, "party_own", ref target.party_own, ref stringBuilder);
        ParseStructArray_SSvUnitParty(dictionary, "party_tgt", ref target.party_tgt, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaRankingListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaRankingListResponse(Dictionary<string, object> dictionary, GameArenaRankingListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseInt(dictionary, "ranking_cnt", ref target.ranking_cnt, ref stringBuilder);
        // end_tm is read as a string here, while GameArenaTopResponse and
        // GameMultiSenikiInfoResponse read an end_tm key with ParseLong. Each reply fixes the type
        // for its own key.
        ParseString(dictionary, "end_tm", ref target.end_tm, ref stringBuilder);
        ParseStructArray_SSvArenaRankingList(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaRankingRewardInfoResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaRankingRewardInfoResponse(Dictionary<string, object> dictionary, GameArenaRankingRewardInfoResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvArenaRewardList(dictionary, "list", ref target.list, ref stringBuilder);
        // end_tm is again a string, parsed after the reward list.
        ParseString(dictionary, "end_tm", ref target.end_tm, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaRevengePlayResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaRevengePlayResponse(Dictionary<string, object> dictionary, GameArenaRevengePlayResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // log_id is a long, as in the other play replies that return a log_id.
        ParseLong(dictionary, "log_id", ref target.log_id, ref stringBuilder);
        ParseStructArray_SSvArenaParty(dictionary, "party_own", ref target.party_own, ref stringBuilder);
        ParseStructArray_SSvArenaParty(dictionary, "party_tgt", ref target.party_tgt, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaRevengeResultResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaRevengeResultResponse(Dictionary<string, object> dictionary, GameArenaRevengeResultResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // There are four int reads: the two point values, then medal and add_medal. These are the
        // same keys and helpers as in GameArenaMatchResultResponse, minus the rookie fields.
        ParseInt(dictionary, "before_pt", ref target.before_pt, ref stringBuilder);
        ParseInt(dictionary, "after_pt", ref target.after_pt, ref stringBuilder);
        ParseInt(dictionary, "medal", ref target.medal, ref stringBuilder);
        ParseInt(dictionary, "add_medal", ref target.add_medal, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaRivalPlayResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaRivalPlayResponse(Dictionary<string, object> dictionary, GameArenaRivalPlayResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvArenaParty(dictionary, "party_own", ref target.party_own, ref stringBuilder);
        ParseStructArray_SSvArenaRivalParty(dictionary, "party_rival", ref target.party_rival, ref stringBuilder);
        // drama is a struct array read with ParseStructArray_SSvDramaBaseData, the same reader
        // used by several play replies below.
        ParseStructArray_SSvArenaDramaBaseData(dictionary, "drama", ref target.drama, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaRivalResultResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaRivalResultResponse(Dictionary<string, object> dictionary, GameArenaRivalResultResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "medal", ref target.medal, ref stringBuilder);
        // medal and fragment are both ints. They are the only reply-specific values here.
        ParseInt(dictionary, "fragment", ref target.fragment, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaRookieRewardInfoResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaRookieRewardInfoResponse(Dictionary<string, object> dictionary, GameArenaRookieRewardInfoResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "win_num", ref target.win_num, ref stringBuilder);
        ParseStructArray_SSvArenaRookieRewardList(dictionary, "list", ref target.list, ref stringBuilder);
        // rookie_end_tm is a long, read after the int win_num and the reward list.
        ParseLong(dictionary, "rookie_end_tm", ref target.rookie_end_tm, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameArenaTopResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameArenaTopResponse(Dictionary<string, object> dictionary, GameArenaTopResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // Once this yield is passed, the next MoveNext runs all 37 calls below in one step, so a
        // caller that spreads work over steps gets no finer split inside this reply.
        yield return null;
        // log is read as an int here. In other replies, keys such as log_id go through ParseLong,
        // so the names alone do not fix the type.
        ParseInt(dictionary, "log", ref target.log, ref stringBuilder);
        ParseInt(dictionary, "ep", ref target.ep, ref stringBuilder);
        ParseInt(dictionary, "ep_max", ref target.ep_max, ref stringBuilder);
        ParseInt(dictionary, "ep_time", ref target.ep_time, ref stringBuilder);
        ParseInt(dictionary, "ep_time_max", ref target.ep_time_max, ref stringBuilder);
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseInt(dictionary, "ranking", ref target.ranking, ref stringBuilder);
        ParseInt(dictionary, "win_pt", ref target.win_pt, ref stringBuilder);
        ParseInt(dictionary, "wins", ref target.wins, ref stringBuilder);
        ParseInt(dictionary, "wins_max", ref target.wins_max, ref stringBuilder);
        ParseInt(dictionary, "bonus", ref target.bonus, ref stringBuilder);
        ParseInt(dictionary, "mc_fg", ref target.mc_fg, ref stringBuilder);
        ParseInt(dictionary, "medal", ref target.medal, ref stringBuilder);
        ParseInt(dictionary, "next_rank", ref target.next_rank, ref stringBuilder);
        ParseInt(dictionary, "next_ranking", ref target.next_ranking, ref stringBuilder);
        ParseInt(dictionary, "next_win_pt", ref target.next_win_pt, ref stringBuilder);
        ParseInt(dictionary, "is_last_reward", ref target.is_last_reward, ref stringBuilder);
        ParseInt(dictionary, "last_rank", ref target.last_rank, ref stringBuilder);
        ParseInt(dictionary, "last_ranking", ref target.last_ranking, ref stringBuilder);
        ParseInt(dictionary, "last_win_pt", ref target.last_win_pt, ref stringBuilder);
        ParseInt(dictionary, "best_rank", ref target.best_rank, ref stringBuilder);
        ParseInt(dictionary, "best_ranking", ref target.best_ranking, ref stringBuilder);
        ParseInt(dictionary, "best_win_pt", ref target.best_win_pt, ref stringBuilder);
        ParseStructArray_SSvArenaRewardList(dictionary, "reward", ref target.reward, ref stringBuilder);
        ParseInt(dictionary, "is_rankup", ref target.is_rankup, ref stringBuilder);
        ParseInt(dictionary, "list_cp", ref target.list_cp, ref stringBuilder);
        // server_tm and end_tm are the first longs in this reply. Every other scalar before them
        // is an int.
        ParseLong(dictionary, "server_tm", ref target.server_tm, ref stringBuilder);
        ParseLong(dictionary, "end_tm", ref target.end_tm, ref stringBuilder);
        ParseInt(dictionary, "is_week", ref target.is_week, ref stringBuilder);
        ParseInt(dictionary, "is_rival", ref target.is_rival, ref stringBuilder);
        ParseInt(dictionary, "cost_limit", ref target.cost_limit, ref stringBuilder);
        ParseInt(dictionary, "cost_over", ref target.cost_over, ref stringBuilder);
        ParseInt(dictionary, "is_rookie", ref target.is_rookie, ref stringBuilder);
        ParseInt(dictionary, "rookie_end", ref target.rookie_end, ref stringBuilder);
        // rookie_reward is read with the same array reader as in GameArenaMatchResultResponse,
        // followed by two more rookie values, one int and one long.
        ParseStructArray_SSvArenaRookieRewardList(dictionary, "rookie_reward", ref target.rookie_reward, ref stringBuilder);
        ParseInt(dictionary, "rookie_end_win", ref target.rookie_end_win, ref stringBuilder);
        ParseLong(dictionary, "rookie_end_tm", ref target.rookie_end_tm, ref stringBuilder);
        // The final yield. After the next MoveNext returns false, the iterator is finished and
        // target keeps every value written above.
        yield return null;
    }

    /// <summary>GameBannerLogResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameBannerLogResponse(Dictionary<string, object> dictionary, GameBannerLogResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // No keys of its own. Only ParseClass_ServerWebResponse writes to target in this method.
        yield return null;
        yield return null;
    }

    /// <summary>GameBannerPopupCheckDisplayResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameBannerPopupCheckDisplayResponse(Dictionary<string, object> dictionary, GameBannerPopupCheckDisplayResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // The second step is empty. Any reply-specific key added to this class would be parsed
        // between the two yields.
        yield return null;
        yield return null;
    }

    /// <summary>GameBattleMenuResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameBattleMenuResponse(Dictionary<string, object> dictionary, GameBattleMenuResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // info is the single struct array of this reply.
        ParseStructArray_SSvBattleMenuInfo(dictionary, "info", ref target.info, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameCampaignGetListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameCampaignGetListResponse(Dictionary<string, object> dictionary, GameCampaignGetListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // c_list here uses the SSvCampaignGroupList reader. Other replies read c_list with
        // ParseStructArray_SSvCampaignList, so the same key maps to different element types.
        ParseStructArray_SSvCampaignGroupList(dictionary, "c_list", ref target.c_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameCardCombineEnergyExecResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameCardCombineEnergyExecResponse(Dictionary<string, object> dictionary, GameCardCombineEnergyExecResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // gold is the only reply-specific value and is read as an int.
        ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameCardCombineEvolveExecResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameCardCombineEvolveExecResponse(Dictionary<string, object> dictionary, GameCardCombineEvolveExecResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
        ParseInt(dictionary, "gg_id", ref target.gg_id, ref stringBuilder);
        ParseInt(dictionary, "evolve_flg", ref target.evolve_flg, ref stringBuilder);
        // list is read as SSvInventory elements. It sits between int fields that are all read with
        // ParseInt.
        ParseStructArray_SSvInventory(dictionary, "list", ref target.list, ref stringBuilder);
        ParseInt(dictionary, "is_new_ps", ref target.is_new_ps, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameCardCombineEvolveMenuResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameCardCombineEvolveMenuResponse(Dictionary<string, object> dictionary, GameCardCombineEvolveMenuResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // This reply's "list" holds SSvCombineEvolveList elements. Only the reader's name ties the
        // key to that element type.
        ParseStructArray_SSvCombineEvolveList(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameCardCombineEvolveTopResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameCardCombineEvolveTopResponse(Dictionary<string, object> dictionary, GameCardCombineEvolveTopResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // list is read as SSvCard elements, as in GameCardCombineTopResponse and
        // GameUserCardListResponse.
        ParseStructArray_SSvCard(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameCardCombineExecResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameCardCombineExecResponse(Dictionary<string, object> dictionary, GameCardCombineExecResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // After this yield, 45 reply-specific calls run in a single MoveNext.
        yield return null;
        ParseInt(dictionary, "result", ref target.result, ref stringBuilder);
        ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
        // These are 18 int keys with the prefix mae_, which match the 18 ato_ keys below in suffix
        // and order.
        ParseInt(dictionary, "mae_lv", ref target.mae_lv, ref stringBuilder);
        ParseInt(dictionary, "mae_exp", ref target.mae_exp, ref stringBuilder);
        ParseInt(dictionary, "mae_lb", ref target.mae_lb, ref stringBuilder);
        ParseInt(dictionary, "mae_hp", ref target.mae_hp, ref stringBuilder);
        ParseInt(dictionary, "mae_atk", ref target.mae_atk, ref stringBuilder);
        ParseInt(dictionary, "mae_def", ref target.mae_def, ref stringBuilder);
        ParseInt(dictionary, "mae_agi", ref target.mae_agi, ref stringBuilder);
        ParseInt(dictionary, "mae_ttl", ref target.mae_ttl, ref stringBuilder);
        ParseInt(dictionary, "mae_rec", ref target.mae_rec, ref stringBuilder);
        ParseInt(dictionary, "mae_m1", ref target.mae_m1, ref stringBuilder);
        ParseInt(dictionary, "mae_m2", ref target.mae_m2, ref stringBuilder);
        ParseInt(dictionary, "mae_m3", ref target.mae_m3, ref stringBuilder);
        ParseInt(dictionary, "mae_f1", ref target.mae_f1, ref stringBuilder);
        ParseInt(dictionary, "mae_f2", ref target.mae_f2, ref stringBuilder);
        ParseInt(dictionary, "mae_f3", ref target.mae_f3, ref stringBuilder);
        ParseInt(dictionary, "mae_fa1", ref target.mae_fa1, ref stringBuilder);
        ParseInt(dictionary, "mae_fa2", ref target.mae_fa2, ref stringBuilder);
        ParseInt(dictionary, "mae_fa3", ref target.mae_fa3, ref stringBuilder);
        // This is the ato_ run, parsed in the same order as the mae_ run: lv, exp, lb, hp, atk,
        // def, agi, ttl, rec, m1 to m3, f1 to f3, fa1 to fa3.
        ParseInt(dictionary, "ato_lv", ref target.ato_lv, ref stringBuilder);
        ParseInt(dictionary, "ato_exp", ref target.ato_exp, ref stringBuilder);
        ParseInt(dictionary, "ato_lb", ref target.ato_lb, ref stringBuilder);
        ParseInt(dictionary, "ato_hp", ref target.ato_hp, ref stringBuilder);
        ParseInt(dictionary, "ato_atk", ref target.ato_atk, ref stringBuilder);
        ParseInt(dictionary, "ato_def", ref target.ato_def, ref stringBuilder);
        ParseInt(dictionary, "ato_agi", ref target.ato_agi, ref stringBuilder);
        ParseInt(dictionary, "ato_ttl", ref target.ato_ttl, ref stringBuilder);
        ParseInt(dictionary, "ato_rec", ref target.ato_rec, ref stringBuilder);
        ParseInt(dictionary, "ato_m1", ref target.ato_m1, ref stringBuilder);
        ParseInt(dictionary, "ato_m2", ref target.ato_m2, ref stringBuilder);
        ParseInt(dictionary, "ato_m3", ref target.ato_m3, ref stringBuilder);
        ParseInt(dictionary, "ato_f1", ref target.ato_f1, ref stringBuilder);
        ParseInt(dictionary, "ato_f2", ref target.ato_f2, ref stringBuilder);
        ParseInt(dictionary, "ato_f3", ref target.ato_f3, ref stringBuilder);
        ParseInt(dictionary, "ato_fa1", ref target.ato_fa1, ref stringBuilder);
        ParseInt(dictionary, "ato_fa2", ref target.ato_fa2, ref stringBuilder);
        ParseInt(dictionary, "ato_fa3", ref target.ato_fa3, ref stringBuilder);
        // learn_mind and learn_skill are int arrays read with ParseIntArray, so their fields must
        // be of that helper's array type.
        ParseIntArray(dictionary, "learn_mind", ref target.learn_mind, ref stringBuilder);
        ParseIntArray(dictionary, "learn_skill", ref target.learn_skill, ref stringBuilder);
        // rate_s2 and rate_s3 are the only floats in this reply.
        ParseFloat(dictionary, "rate_s2", ref target.rate_s2, ref stringBuilder);
        ParseFloat(dictionary, "rate_s3", ref target.rate_s3, ref stringBuilder);
        ParseIntArray(dictionary, "did", ref target.did, ref stringBuilder);
        // mae_f_omega and ato_f_omega come after the arrays and rates, not inside their prefix
        // runs. Moving them would not change which field each key fills.
        ParseInt(dictionary, "mae_f_omega", ref target.mae_f_omega, ref stringBuilder);
        ParseInt(dictionary, "ato_f_omega", ref target.ato_f_omega, ref stringBuilder);
        // Ends the second step. A third MoveNext finishes the iterator.
        yield return null;
    }

    /// <summary>GameCardCombineMatSelectResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameCardCombineMatSelectResponse(Dictionary<string, object> dictionary, GameCardCombineMatSelectResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // There are six float rates, f1rate to f3rate and fa1rate to fa3rate, followed by six
        // ints.
        ParseFloat(dictionary, "f1rate", ref target.f1rate, ref stringBuilder);
        ParseFloat(dictionary, "f2rate", ref target.f2rate, ref stringBuilder);
        ParseFloat(dictionary, "f3rate", ref target.f3rate, ref stringBuilder);
        ParseFloat(dictionary, "fa1rate", ref target.fa1rate, ref stringBuilder);
        ParseFloat(dictionary, "fa2rate", ref target.fa2rate, ref stringBuilder);
        ParseFloat(dictionary, "fa3rate", ref target.fa3rate, ref stringBuilder);
        // hp, atk, def, agi, total and limit are all read with ParseInt.
        ParseInt(dictionary, "hp", ref target.hp, ref stringBuilder);
        ParseInt(dictionary, "atk", ref target.atk, ref stringBuilder);
        ParseInt(dictionary, "def", ref target.def, ref stringBuilder);
        ParseInt(dictionary, "agi", ref target.agi, ref stringBuilder);
        ParseInt(dictionary, "total", ref target.total, ref stringBuilder);
        ParseInt(dictionary, "limit", ref target.limit, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameCardCombineMenuResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameCardCombineMenuResponse(Dictionary<string, object> dictionary, GameCardCombineMenuResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // unit_list holds SSvUnit elements, the same reader as the "unit" key of
        // GameArenaCardListResponse.
        ParseStructArray_SSvUnit(dictionary, "unit_list", ref target.unit_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameCardCombineTopResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameCardCombineTopResponse(Dictionary<string, object> dictionary, GameCardCombineTopResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
        ParseInt(dictionary, "cost", ref target.cost, ref stringBuilder);
        // list is parsed after gold and cost. All three come from one dictionary in one step.
        ParseStructArray_SSvCard(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameCardCrossomegaEvolveExecResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameCardCrossomegaEvolveExecResponse(Dictionary<string, object> dictionary, GameCardCrossomegaEvolveExecResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "result", ref target.result, ref stringBuilder);
        ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
        // card is a single SSvCard object read with ParseStruct_. Elsewhere, keys read with
        // ParseStructArray_SSvCard are arrays of the same struct.
        ParseStruct_SSvCard(dictionary, "card", ref target.card, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameCardCrossomegaMatSelectResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameCardCrossomegaMatSelectResponse(Dictionary<string, object> dictionary, GameCardCrossomegaMatSelectResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // There are eight int reads in a row, lv to gold, with no arrays in this reply.
        ParseInt(dictionary, "lv", ref target.lv, ref stringBuilder);
        ParseInt(dictionary, "exp", ref target.exp, ref stringBuilder);
        ParseInt(dictionary, "hp", ref target.hp, ref stringBuilder);
        ParseInt(dictionary, "atk", ref target.atk, ref stringBuilder);
        ParseInt(dictionary, "def", ref target.def, ref stringBuilder);
        ParseInt(dictionary, "agi", ref target.agi, ref stringBuilder);
        ParseInt(dictionary, "total", ref target.total, ref stringBuilder);
        // gold here is read after the stats, unlike most replies, which read gold earlier. Order
        // does not matter, since each call targets its own field.
        ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameChipChangeSpecialUnitExecResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameChipChangeSpecialUnitExecResponse(Dictionary<string, object> dictionary, GameChipChangeSpecialUnitExecResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // get_cards and pb_cards mirror the same pair in GameArenaMedalChangeExecResponse.
        ParseStructArray_SSvGetCard(dictionary, "get_cards", ref target.get_cards, ref stringBuilder);
        ParseStructArray_SSvPresentCard(dictionary, "pb_cards", ref target.pb_cards, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameChipChangeSpecialUnitLineupResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameChipChangeSpecialUnitLineupResponse(Dictionary<string, object> dictionary, GameChipChangeSpecialUnitLineupResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // now is read as a long, then card_list, chip_num and is_new.
        ParseLong(dictionary, "now", ref target.now, ref stringBuilder);
        ParseStructArray_SSvChipUnitList(dictionary, "card_list", ref target.card_list, ref stringBuilder);
        ParseInt(dictionary, "chip_num", ref target.chip_num, ref stringBuilder);
        ParseInt(dictionary, "is_new", ref target.is_new, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameChipChangeViewResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameChipChangeViewResponse(Dictionary<string, object> dictionary, GameChipChangeViewResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // No reply-specific fields. The second step is kept so the iterator has the same length as
        // the others.
        yield return null;
        yield return null;
    }

    /// <summary>GameCommonMainMenuInfoResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameCommonMainMenuInfoResponse(Dictionary<string, object> dictionary, GameCommonMainMenuInfoResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // The next step parses 19 keys: two struct arrays, then ints, one string and two longs.
        yield return null;
        // p_list and offer use the same readers as the p_list and offer keys of GameHomeResponse.
        ParseStructArray_SSvTimeLimitGacha(dictionary, "p_list", ref target.p_list, ref stringBuilder);
        ParseStructArray_SSvCpProductDataOffer(dictionary, "offer", ref target.offer, ref stringBuilder);
        ParseInt(dictionary, "p_icon", ref target.p_icon, ref stringBuilder);
        ParseLong(dictionary, "p_time", ref target.p_time, ref stringBuilder);
        ParseInt(dictionary, "present", ref target.present, ref stringBuilder);
        ParseInt(dictionary, "tac_fg", ref target.tac_fg, ref stringBuilder);
        ParseInt(dictionary, "album_fg", ref target.album_fg, ref stringBuilder);
        ParseInt(dictionary, "remodel_fg", ref target.remodel_fg, ref stringBuilder);
        ParseInt(dictionary, "sell_fg", ref target.sell_fg, ref stringBuilder);
        ParseInt(dictionary, "combine_fg", ref target.combine_fg, ref stringBuilder);
        ParseInt(dictionary, "f_cnt", ref target.f_cnt, ref stringBuilder);
        ParseInt(dictionary, "e_new_cnt", ref target.e_new_cnt, ref stringBuilder);
        ParseInt(dictionary, "ts_cnt", ref target.ts_cnt, ref stringBuilder);
        ParseInt(dictionary, "ts_max", ref target.ts_max, ref stringBuilder);
        ParseInt(dictionary, "tp_cnt", ref target.tp_cnt, ref stringBuilder);
        ParseInt(dictionary, "rc_fg", ref target.rc_fg, ref stringBuilder);
        ParseInt(dictionary, "cs_cnt", ref target.cs_cnt, ref stringBuilder);
        // image is the only string in this reply.
        ParseString(dictionary, "image", ref target.image, ref stringBuilder);
        // server_tm is a long, as in every reply here that has that key.
        ParseLong(dictionary, "server_tm", ref target.server_tm, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameContentsReleaseListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameContentsReleaseListResponse(Dictionary<string, object> dictionary, GameContentsReleaseListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // cont_rel is an int array read with ParseIntArray.
        ParseIntArray(dictionary, "cont_rel", ref target.cont_rel, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameContentsReleaseViewResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameContentsReleaseViewResponse(Dictionary<string, object> dictionary, GameContentsReleaseViewResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // Only the common part applies. The iterator still needs a second MoveNext to reach its
        // end.
        yield return null;
        yield return null;
    }

    /// <summary>GameContentsStatusResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameContentsStatusResponse(Dictionary<string, object> dictionary, GameContentsStatusResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // The three is_open values are read with ParseByte, so their fields are bytes, not ints.
        ParseByte(dictionary, "is_open_arena", ref target.is_open_arena, ref stringBuilder);
        ParseByte(dictionary, "is_open_seiha", ref target.is_open_seiha, ref stringBuilder);
        ParseByte(dictionary, "is_open_multi", ref target.is_open_multi, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameCrossomegaUnitChangeExecResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameCrossomegaUnitChangeExecResponse(Dictionary<string, object> dictionary, GameCrossomegaUnitChangeExecResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // get_card and pb_card are single objects read with ParseStruct_.
        // GameTicketAwakeUnitChangeExecResponse uses the same two keys and readers.
        ParseStruct_SSvGetCard(dictionary, "get_card", ref target.get_card, ref stringBuilder);
        ParseStruct_SSvPresentCard(dictionary, "pb_card", ref target.pb_card, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameCrossomegaUnitLineupResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameCrossomegaUnitLineupResponse(Dictionary<string, object> dictionary, GameCrossomegaUnitLineupResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseLong(dictionary, "now", ref target.now, ref stringBuilder);
        ParseStructArray_SSvCrossomegaUnitList(dictionary, "card_list", ref target.card_list, ref stringBuilder);
        // gold_num takes the place that chip_num and ticket_num hold in the other lineup replies.
        // It is still read with ParseInt.
        ParseInt(dictionary, "gold_num", ref target.gold_num, ref stringBuilder);
        ParseInt(dictionary, "is_new", ref target.is_new, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameDramaBaseResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameDramaBaseResponse(Dictionary<string, object> dictionary, GameDramaBaseResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // id is an int, title and story are strings.
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseString(dictionary, "title", ref target.title, ref stringBuilder);
        ParseString(dictionary, "story", ref target.story, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameDramaListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameDramaListResponse(Dictionary<string, object> dictionary, GameDramaListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // drama_list is read as SSvDramaCheck elements, a different type from the drama arrays in
        // the play replies.
        ParseStructArray_SSvDramaCheck(dictionary, "drama_list", ref target.drama_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameEmblemDetailResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameEmblemDetailResponse(Dictionary<string, object> dictionary, GameEmblemDetailResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseString(dictionary, "e_name", ref target.e_name, ref stringBuilder);
        ParseString(dictionary, "detail", ref target.detail, ref stringBuilder);
        // category, rare, cl_num and cl_flg are ints placed between the string keys. img, the last
        // key, is a string.
        ParseInt(dictionary, "category", ref target.category, ref stringBuilder);
        ParseInt(dictionary, "rare", ref target.rare, ref stringBuilder);
        ParseInt(dictionary, "cl_num", ref target.cl_num, ref stringBuilder);
        ParseInt(dictionary, "cl_flg", ref target.cl_flg, ref stringBuilder);
        ParseString(dictionary, "img", ref target.img, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameEmblemListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameEmblemListResponse(Dictionary<string, object> dictionary, GameEmblemListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // eq_id is an int read before the e_list array.
        ParseInt(dictionary, "eq_id", ref target.eq_id, ref stringBuilder);
        ParseStructArray_SSvEmblemList(dictionary, "e_list", ref target.e_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameEmblemSetResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameEmblemSetResponse(Dictionary<string, object> dictionary, GameEmblemSetResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // No keys beyond the common part. The method's output is whatever
        // ParseClass_ServerWebResponse wrote.
        yield return null;
        yield return null;
    }

    /// <summary>GameEventRankingRewardInfoResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameEventRankingRewardInfoResponse(Dictionary<string, object> dictionary, GameEventRankingRewardInfoResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // reward_list is read as SSvEventRankingReward elements.
        ParseStructArray_SSvEventRankingReward(dictionary, "reward_list", ref target.reward_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameFavoriteIconListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameFavoriteIconListResponse(Dictionary<string, object> dictionary, GameFavoriteIconListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // There are four int arrays, all read with ParseIntArray.
        ParseIntArray(dictionary, "unit_ids", ref target.unit_ids, ref stringBuilder);
        ParseIntArray(dictionary, "ship_ids", ref target.ship_ids, ref stringBuilder);
        ParseIntArray(dictionary, "support_ids", ref target.support_ids, ref stringBuilder);
        ParseIntArray(dictionary, "pilot_ids", ref target.pilot_ids, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameFriendAcceptAllResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameFriendAcceptAllResponse(Dictionary<string, object> dictionary, GameFriendAcceptAllResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "req_cnt", ref target.req_cnt, ref stringBuilder);
        ParseInt(dictionary, "new_friend_cnt", ref target.new_friend_cnt, ref stringBuilder);
        // ignore_ids is an int array after two int counts.
        ParseIntArray(dictionary, "ignore_ids", ref target.ignore_ids, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameFriendAcceptResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameFriendAcceptResponse(Dictionary<string, object> dictionary, GameFriendAcceptResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // The second step has nothing to parse. Driving this iterator to its end takes the same
        // three MoveNext calls as any other here.
        yield return null;
        yield return null;
    }

    /// <summary>GameFriendInfoResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameFriendInfoResponse(Dictionary<string, object> dictionary, GameFriendInfoResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // The next MoveNext reads 36 keys in one go.
        yield return null;
        ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        // lasttime, l_uid and sup_uid are the longs in this reply. The other numbers are ints,
        // except l_mov.
        ParseLong(dictionary, "lasttime", ref target.lasttime, ref stringBuilder);
        ParseInt(dictionary, "l_bid", ref target.l_bid, ref stringBuilder);
        ParseLong(dictionary, "l_uid", ref target.l_uid, ref stringBuilder);
        ParseInt(dictionary, "l_lv", ref target.l_lv, ref stringBuilder);
        ParseInt(dictionary, "l_skill_id", ref target.l_skill_id, ref stringBuilder);
        ParseInt(dictionary, "l_skill_lv", ref target.l_skill_lv, ref stringBuilder);
        ParseInt(dictionary, "l_skl_lv_a", ref target.l_skl_lv_a, ref stringBuilder);
        ParseInt(dictionary, "l_mind_id", ref target.l_mind_id, ref stringBuilder);
        ParseInt(dictionary, "l_hp", ref target.l_hp, ref stringBuilder);
        ParseInt(dictionary, "l_atk", ref target.l_atk, ref stringBuilder);
        ParseInt(dictionary, "l_def", ref target.l_def, ref stringBuilder);
        ParseInt(dictionary, "l_agi", ref target.l_agi, ref stringBuilder);
        // l_mov is the only float here. Its field must be the type ParseFloat takes.
        ParseFloat(dictionary, "l_mov", ref target.l_mov, ref stringBuilder);
        ParseInt(dictionary, "l_total", ref target.l_total, ref stringBuilder);
        ParseInt(dictionary, "lb", ref target.lb, ref stringBuilder);
        ParseInt(dictionary, "fcb", ref target.fcb, ref stringBuilder);
        ParseInt(dictionary, "sup_bid", ref target.sup_bid, ref stringBuilder);
        ParseLong(dictionary, "sup_uid", ref target.sup_uid, ref stringBuilder);
        ParseInt(dictionary, "p_chip_bid", ref target.p_chip_bid, ref stringBuilder);
        ParseInt(dictionary, "kill", ref target.kill, ref stringBuilder);
        ParseInt(dictionary, "fcd", ref target.fcd, ref stringBuilder);
        // friend is read as an int here, while GameFriendSearchResponse reads a friend key as a
        // single SSvFriendList object.
        ParseInt(dictionary, "friend", ref target.friend, ref stringBuilder);
        ParseInt(dictionary, "guild_id", ref target.guild_id, ref stringBuilder);
        ParseString(dictionary, "guild_name", ref target.guild_name, ref stringBuilder);
        ParseInt(dictionary, "authority", ref target.authority, ref stringBuilder);
        ParseInt(dictionary, "guild_grade", ref target.guild_grade, ref stringBuilder);
        ParseInt(dictionary, "i_bid", ref target.i_bid, ref stringBuilder);
        ParseInt(dictionary, "i_type", ref target.i_type, ref stringBuilder);
        ParseString(dictionary, "comment", ref target.comment, ref stringBuilder);
        ParseInt(dictionary, "skl_omega", ref target.skl_omega, ref stringBuilder);
        ParseInt(dictionary, "skl_xomega", ref target.skl_xomega, ref stringBuilder);
        ParseInt(dictionary, "pc_personalize_id", ref target.pc_personalize_id, ref stringBuilder);
        // emblem is the only array in this reply, read with the same reader as e_list in
        // GameEmblemListResponse.
        ParseStructArray_SSvEmblemList(dictionary, "emblem", ref target.emblem, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameFriendListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameFriendListResponse(Dictionary<string, object> dictionary, GameFriendListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // list holds SSvFriendList elements. my_code and e_new_cnt follow as ints.
        ParseStructArray_SSvFriendList(dictionary, "list", ref target.list, ref stringBuilder);
        ParseInt(dictionary, "my_code", ref target.my_code, ref stringBuilder);
        ParseInt(dictionary, "e_new_cnt", ref target.e_new_cnt, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameFriendOfferAcceptResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameFriendOfferAcceptResponse(Dictionary<string, object> dictionary, GameFriendOfferAcceptResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // The same "list" key and reader as in the other friend replies.
        ParseStructArray_SSvFriendList(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameFriendOfferRemoveResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameFriendOfferRemoveResponse(Dictionary<string, object> dictionary, GameFriendOfferRemoveResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // No reply-specific keys.
        yield return null;
        yield return null;
    }

    /// <summary>GameFriendOfferResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameFriendOfferResponse(Dictionary<string, object> dictionary, GameFriendOfferResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // This reply has nothing after the common part. Its second yield only ends the parse.
        yield return null;
        yield return null;
    }

    /// <summary>GameFriendOfferedCntResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameFriendOfferedCntResponse(Dictionary<string, object> dictionary, GameFriendOfferedCntResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // cnt is the only reply-specific value.
        ParseInt(dictionary, "cnt", ref target.cnt, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameFriendOfferedResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameFriendOfferedResponse(Dictionary<string, object> dictionary, GameFriendOfferedResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseLong(dictionary, "server_tm", ref target.server_tm, ref stringBuilder);
        ParseStructArray_SSvFriendList(dictionary, "list", ref target.list, ref stringBuilder);
        // new_friends is an int array, read after the long server_tm and the friend list.
        ParseIntArray(dictionary, "new_friends", ref target.new_friends, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameFriendReleaseResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameFriendReleaseResponse(Dictionary<string, object> dictionary, GameFriendReleaseResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // Only the common part is read. This parser writes no field of its own.
        yield return null;
        yield return null;
    }

    /// <summary>GameFriendRemoveAllOfferResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameFriendRemoveAllOfferResponse(Dictionary<string, object> dictionary, GameFriendRemoveAllOfferResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // No fields of its own. A caller's check after the first step covers all of this reply's
        // content.
        yield return null;
        yield return null;
    }

    /// <summary>GameFriendRemoveOfferResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameFriendRemoveOfferResponse(Dictionary<string, object> dictionary, GameFriendRemoveOfferResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // There is nothing to read after this yield.
        yield return null;
        yield return null;
    }

    /// <summary>GameFriendRemoveResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameFriendRemoveResponse(Dictionary<string, object> dictionary, GameFriendRemoveResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // list is read with the same friend list reader used across the friend replies.
        ParseStructArray_SSvFriendList(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameFriendSearchResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameFriendSearchResponse(Dictionary<string, object> dictionary, GameFriendSearchResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseLong(dictionary, "server_tm", ref target.server_tm, ref stringBuilder);
        ParseInt(dictionary, "my_code", ref target.my_code, ref stringBuilder);
        // friend is a single object here, read with ParseStruct_SSvFriendList, while list keys in
        // other friend replies are arrays of the same struct.
        ParseStruct_SSvFriendList(dictionary, "friend", ref target.friend, ref stringBuilder);
        ParseInt(dictionary, "is_friend", ref target.is_friend, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGachaExecResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGachaExecResponse(Dictionary<string, object> dictionary, GameGachaExecResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // cp and cp_buy are ints. Eleven keys follow in this step.
        ParseInt(dictionary, "cp", ref target.cp, ref stringBuilder);
        ParseInt(dictionary, "cp_buy", ref target.cp_buy, ref stringBuilder);
        ParseStructArray_SSvGachaItem(dictionary, "item", ref target.item, ref stringBuilder);
        ParseStructArray_SSvPrize(dictionary, "get_prize", ref target.get_prize, ref stringBuilder);
        ParseStructArray_SSvGetCard(dictionary, "get_cards", ref target.get_cards, ref stringBuilder);
        // get_cards_pb uses the SSvPresentCard reader, which other replies use under the key
        // pb_cards.
        ParseStructArray_SSvPresentCard(dictionary, "get_cards_pb", ref target.get_cards_pb, ref stringBuilder);
        ParseInt(dictionary, "is_pb", ref target.is_pb, ref stringBuilder);
        ParseStructArray_SSvCpProductDataOffer(dictionary, "offer", ref target.offer, ref stringBuilder);
        ParseStructArray_SSvOmakeList(dictionary, "omake", ref target.omake, ref stringBuilder);
        // count_bonus_remain is a single object here, while GameGachaResponse reads the same key
        // as an array with the matching ParseStructArray_ reader.
        ParseStruct_SSvGroupGachaData(dictionary, "count_bonus_remain", ref target.count_bonus_remain, ref stringBuilder);
        ParseInt(dictionary, "sg_next", ref target.sg_next, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGachaListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGachaListResponse(Dictionary<string, object> dictionary, GameGachaListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // ids is an int array here, while GamePresentRecvResponse and GamePresentSellResponse read
        // an ids key with ParseLongArray.
        ParseIntArray(dictionary, "ids", ref target.ids, ref stringBuilder);
        ParseStructArray_SSvGachaItem(dictionary, "items", ref target.items, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGachaProbabilityResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGachaProbabilityResponse(Dictionary<string, object> dictionary, GameGachaProbabilityResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // a_prob, b_prob, c_prob and bonus_prob all use the single-object SSvGachaProb reader.
        ParseStruct_SSvGachaProb(dictionary, "a_prob", ref target.a_prob, ref stringBuilder);
        ParseStruct_SSvGachaProb(dictionary, "b_prob", ref target.b_prob, ref stringBuilder);
        ParseStruct_SSvGachaProb(dictionary, "c_prob", ref target.c_prob, ref stringBuilder);
        ParseStruct_SSvGachaProb(dictionary, "bonus_prob", ref target.bonus_prob, ref stringBuilder);
        ParseInt(dictionary, "bonus_count", ref target.bonus_count, ref stringBuilder);
        // list is read as SSvGachaStepup elements, a different reader from stepup_info in
        // GameGachaResponse.
        ParseStructArray_SSvGachaStepup(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGachaResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGachaResponse(Dictionary<string, object> dictionary, GameGachaResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // After this yield, 23 keys run in one step: 15 ints, then struct arrays with one int
        // among them.
        yield return null;
        ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
        ParseInt(dictionary, "max", ref target.max, ref stringBuilder);
        ParseInt(dictionary, "cp", ref target.cp, ref stringBuilder);
        ParseInt(dictionary, "cp_buy", ref target.cp_buy, ref stringBuilder);
        ParseInt(dictionary, "coin_n", ref target.coin_n, ref stringBuilder);
        ParseInt(dictionary, "coin_e", ref target.coin_e, ref stringBuilder);
        ParseInt(dictionary, "z_chip", ref target.z_chip, ref stringBuilder);
        ParseInt(dictionary, "e_chip", ref target.e_chip, ref stringBuilder);
        ParseInt(dictionary, "e_cnt", ref target.e_cnt, ref stringBuilder);
        ParseInt(dictionary, "n_cnt", ref target.n_cnt, ref stringBuilder);
        ParseInt(dictionary, "tab_f", ref target.tab_f, ref stringBuilder);
        ParseInt(dictionary, "tab_c", ref target.tab_c, ref stringBuilder);
        ParseInt(dictionary, "tab_e", ref target.tab_e, ref stringBuilder);
        ParseInt(dictionary, "tab_s", ref target.tab_s, ref stringBuilder);
        ParseInt(dictionary, "cs_cnt", ref target.cs_cnt, ref stringBuilder);
        ParseStructArray_SSvGachaList(dictionary, "list", ref target.list, ref stringBuilder);
        ParseStructArray_SSvGachaPickup(dictionary, "pickup", ref target.pickup, ref stringBuilder);
        ParseStructArray_SSvGachaSakabaList(dictionary, "sakaba", ref target.sakaba, ref stringBuilder);
        ParseStructArray_SSvGachaCommentList(dictionary, "gacha_c", ref target.gacha_c, ref stringBuilder);
        ParseStructArray_SSvGachaCntList(dictionary, "gacha_cnt", ref target.gacha_cnt, ref stringBuilder);
        // The array form of count_bonus_remain, the counterpart of the single object in
        // GameGachaExecResponse.
        ParseStructArray_SSvGroupGachaData(dictionary, "count_bonus_remain", ref target.count_bonus_remain, ref stringBuilder);
        ParseInt(dictionary, "rc_fg", ref target.rc_fg, ref stringBuilder);
        ParseStructArray_SSvGachaStepupInfo(dictionary, "stepup_info", ref target.stepup_info, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGekitaiAutoPartySelectResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGekitaiAutoPartySelectResponse(Dictionary<string, object> dictionary, GameGekitaiAutoPartySelectResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // unit_list is a long array read with ParseLongArray. The unit_list in
        // GameCardCombineMenuResponse is a struct array instead.
        ParseLongArray(dictionary, "unit_list", ref target.unit_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGekitaiBattleResultRewardInfoResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGekitaiBattleResultRewardInfoResponse(Dictionary<string, object> dictionary, GameGekitaiBattleResultRewardInfoResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // reward_list is read as SSvGekitaiBattleResultRank elements.
        ParseStructArray_SSvGekitaiBattleResultRank(dictionary, "reward_list", ref target.reward_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGekitaiEntryBonusResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGekitaiEntryBonusResponse(Dictionary<string, object> dictionary, GameGekitaiEntryBonusResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // title_list is the only field and is read as SSvGekitaiEntryBonusTitle elements.
        ParseStructArray_SSvGekitaiEntryBonusTitle(dictionary, "title_list", ref target.title_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGekitaiEventDetailResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGekitaiEventDetailResponse(Dictionary<string, object> dictionary, GameGekitaiEventDetailResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // detail_data is one SSvGekitaiEventDetail object. GameGekitaiEventResponse reads an array
        // of the same struct under detail_list.
        ParseStruct_SSvGekitaiEventDetail(dictionary, "detail_data", ref target.detail_data, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGekitaiEventResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGekitaiEventResponse(Dictionary<string, object> dictionary, GameGekitaiEventResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // event_data is a single object, and detail_list is an array of the detail struct.
        ParseStruct_SSvGekitaiEvent(dictionary, "event_data", ref target.event_data, ref stringBuilder);
        ParseStructArray_SSvGekitaiEventDetail(dictionary, "detail_list", ref target.detail_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGekitaiMissionListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGekitaiMissionListResponse(Dictionary<string, object> dictionary, GameGekitaiMissionListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // pt_total is a long here, while GameGekitaiPointRankingRewardInfoResponse reads pt_total
        // with ParseInt.
        ParseLong(dictionary, "pt_total", ref target.pt_total, ref stringBuilder);
        ParseInt(dictionary, "pt_border", ref target.pt_border, ref stringBuilder);
        ParseStructArray_SSvGekitaiMission(dictionary, "mission_list", ref target.mission_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGekitaiPartySelectResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGekitaiPartySelectResponse(Dictionary<string, object> dictionary, GameGekitaiPartySelectResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // unit_info_list uses the same reader as the unit_info_list key in
        // GameGekitaiPlayResponse.
        ParseStructArray_SSvGekitaiUnitInfo(dictionary, "unit_info_list", ref target.unit_info_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGekitaiPlayResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGekitaiPlayResponse(Dictionary<string, object> dictionary, GameGekitaiPlayResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // state is a reply-specific int read with ParseInt, after the common part has already run.
        ParseInt(dictionary, "state", ref target.state, ref stringBuilder);
        ParseInt(dictionary, "pt_this", ref target.pt_this, ref stringBuilder);
        // damege_this is read with ParseLong, so the field is a long, while pt_this before it is
        // an int.
        ParseLong(dictionary, "damege_this", ref target.damege_this, ref stringBuilder);
        ParseInt(dictionary, "result_rank", ref target.result_rank, ref stringBuilder);
        ParseStruct_SSvGekitaiEventDetailUser(dictionary, "detail_user", ref target.detail_user, ref stringBuilder);
        ParseStructArray_SSvGekitaiPointReward(dictionary, "pt_reward_list", ref target.pt_reward_list, ref stringBuilder);
        ParseStructArray_SSvGekitaiBattleReward(dictionary, "bt_reward_list", ref target.bt_reward_list, ref stringBuilder);
        ParseStructArray_SSvGekitaiUnitInfo(dictionary, "unit_info_list", ref target.unit_info_list, ref stringBuilder);
        ParseStructArray_SSvDramaBaseData(dictionary, "drama", ref target.drama, ref stringBuilder);
        ParseStruct_SSvGekitaiResultInfoBase(dictionary, "result_info_base", ref target.result_info_base, ref stringBuilder);
        ParseStructArray_SSvGekitaiResultInfo(dictionary, "result_info_list", ref target.result_info_list, ref stringBuilder);
        // enemy_data is a single object, read among the struct arrays around it.
        ParseStruct_SSvGekitaiEnemy(dictionary, "enemy_data", ref target.enemy_data, ref stringBuilder);
        ParseStructArray_SSvGekitaiHelpUnit(dictionary, "help_unit_list", ref target.help_unit_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGekitaiPointRankingListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGekitaiPointRankingListResponse(Dictionary<string, object> dictionary, GameGekitaiPointRankingListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseInt(dictionary, "ranking_cnt", ref target.ranking_cnt, ref stringBuilder);
        // ranking_list is read as SSvGekitaiPointRanking elements, after the two int counters.
        ParseStructArray_SSvGekitaiPointRanking(dictionary, "ranking_list", ref target.ranking_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGekitaiPointRankingRewardInfoResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGekitaiPointRankingRewardInfoResponse(Dictionary<string, object> dictionary, GameGekitaiPointRankingRewardInfoResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // pt_total is an int in this reply, unlike the long in the mission list reply.
        ParseInt(dictionary, "pt_total", ref target.pt_total, ref stringBuilder);
        ParseStructArray_SSvGekitaiPointReward(dictionary, "reward_list", ref target.reward_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGekitaiSkillBonusResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGekitaiSkillBonusResponse(Dictionary<string, object> dictionary, GameGekitaiSkillBonusResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // skill_list is the only field.
        ParseStructArray_SSvGekitaiSkillBonus(dictionary, "skill_list", ref target.skill_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGetBaseDataMissionResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGetBaseDataMissionResponse(Dictionary<string, object> dictionary, GameGetBaseDataMissionResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // mission is read as SSvMissionBaseData elements.
        ParseStructArray_SSvMissionBaseData(dictionary, "mission", ref target.mission, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGetBaseDataPilotChipResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGetBaseDataPilotChipResponse(Dictionary<string, object> dictionary, GameGetBaseDataPilotChipResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // There are four struct arrays, each with its own reader.
        ParseStructArray_SSvSkillUnitArenaPilotBaseData(dictionary, "skill_unit_arena_pilot", ref target.skill_unit_arena_pilot, ref stringBuilder);
        ParseStructArray_SSvPilotChipGrowthBaseData(dictionary, "pilot_chip_growth", ref target.pilot_chip_growth, ref stringBuilder);
        ParseStructArray_SSvPilotChipRankGrowthBaseData(dictionary, "pilot_chip_rank_growth", ref target.pilot_chip_rank_growth, ref stringBuilder);
        ParseStructArray_SSvPilotChipSkillBaseData(dictionary, "pilot_chip_skill", ref target.pilot_chip_skill, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGetBaseDataQuestBonusResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGetBaseDataQuestBonusResponse(Dictionary<string, object> dictionary, GameGetBaseDataQuestBonusResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // quest_bonus is the only field.
        ParseStructArray_SSvQuestBonusBaseData(dictionary, "quest_bonus", ref target.quest_bonus, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGetBaseDataQuestCharaResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGetBaseDataQuestCharaResponse(Dictionary<string, object> dictionary, GameGetBaseDataQuestCharaResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // chara_quest holds SSvCharaQuestBaseData elements.
        ParseStructArray_SSvCharaQuestBaseData(dictionary, "chara_quest", ref target.chara_quest, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGetBaseDataQuestDropResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGetBaseDataQuestDropResponse(Dictionary<string, object> dictionary, GameGetBaseDataQuestDropResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // quest_drop uses the SSvQuestDropBaseData2 reader, the same as quest_vs_drop in
        // GameGetBaseDataQuestVsDropResponse.
        ParseStructArray_SSvQuestDropBaseData2(dictionary, "quest_drop", ref target.quest_drop, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGetBaseDataQuestResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGetBaseDataQuestResponse(Dictionary<string, object> dictionary, GameGetBaseDataQuestResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // quest is read as SSvQuestBaseData, the same reader as quest_vs in
        // GameGetBaseDataQuestVsResponse.
        ParseStructArray_SSvQuestBaseData(dictionary, "quest", ref target.quest, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGetBaseDataQuestUnitResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGetBaseDataQuestUnitResponse(Dictionary<string, object> dictionary, GameGetBaseDataQuestUnitResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // quest_unit here uses the SSvQuestUnitBaseData reader, not the SSvQuestUnitOpen reader
        // that the result replies use for their quest_unit key.
        ParseStructArray_SSvQuestUnitBaseData(dictionary, "quest_unit", ref target.quest_unit, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGetBaseDataQuestVsDropResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGetBaseDataQuestVsDropResponse(Dictionary<string, object> dictionary, GameGetBaseDataQuestVsDropResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // quest_vs_drop uses the same element type as quest_drop.
        ParseStructArray_SSvQuestDropBaseData2(dictionary, "quest_vs_drop", ref target.quest_vs_drop, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGetBaseDataQuestVsResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGetBaseDataQuestVsResponse(Dictionary<string, object> dictionary, GameGetBaseDataQuestVsResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // quest_vs shares its reader with the quest key of GameGetBaseDataQuestResponse.
        ParseStructArray_SSvQuestBaseData(dictionary, "quest_vs", ref target.quest_vs, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGetBaseDataResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGetBaseDataResponse(Dictionary<string, object> dictionary, GameGetBaseDataResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // The next MoveNext runs all 53 calls below without pausing. The whole base data set is
        // filled in that single step.
        yield return null;
        // sv_data_ver and cl_data_ver are the only strings. Every other key in this reply is a
        // struct or struct array.
        ParseString(dictionary, "sv_data_ver", ref target.sv_data_ver, ref stringBuilder);
        // cl_data_ver is read here with the same helper as the key of the same name in
        // CommonGetUrlResponse.
        ParseString(dictionary, "cl_data_ver", ref target.cl_data_ver, ref stringBuilder);
        ParseStructArray_SSvUnitAttributeBaseData(dictionary, "unit_attr", ref target.unit_attr, ref stringBuilder);
        ParseStructArray_SSvCaptainBaseData(dictionary, "captain", ref target.captain, ref stringBuilder);
        ParseStructArray_SSvSupportBaseData(dictionary, "support", ref target.support, ref stringBuilder);
        ParseStructArray_SSvReinforceCardBaseData(dictionary, "rein_card", ref target.rein_card, ref stringBuilder);
        ParseStructArray_SSvRemodelGrowthBaseData(dictionary, "remodel_growth", ref target.remodel_growth, ref stringBuilder);
        ParseStructArray_SSvRemodelBonusBaseData(dictionary, "remodel_bonus", ref target.remodel_bonus, ref stringBuilder);
        ParseStructArray_SSvRemodelCostBaseData(dictionary, "remodel_cost", ref target.remodel_cost, ref stringBuilder);
        ParseStructArray_SSvPartsBaseData(dictionary, "parts", ref target.parts, ref stringBuilder);
        ParseStructArray_SSvPilotChipBaseData(dictionary, "pilot_chip", ref target.pilot_chip, ref stringBuilder);
        ParseStructArray_SSvPilotChipDetailBaseData(dictionary, "pilot_chip_detail", ref target.pilot_chip_detail, ref stringBuilder);
        ParseStructArray_SSvQuestStoryBaseData(dictionary, "quest_story", ref target.quest_story, ref stringBuilder);
        ParseStructArray_SSvQuestRankBaseData(dictionary, "quest_rank", ref target.quest_rank, ref stringBuilder);
        ParseStructArray_SSvQuestSeihaBaseData(dictionary, "quest_seiha", ref target.quest_seiha, ref stringBuilder);
        ParseStructArray_SSvQuestScenarioBaseData(dictionary, "quest_scenario", ref target.quest_scenario, ref stringBuilder);
        ParseStructArray_SSvSpGuestBaseData(dictionary, "sp_guest", ref target.sp_guest, ref stringBuilder);
        ParseStructArray_SSvCampaignBaseData(dictionary, "campaign", ref target.campaign, ref stringBuilder);
        ParseStructArray_SSvBattleMapchipBaseData(dictionary, "mapchip", ref target.mapchip, ref stringBuilder);
        ParseStructArray_SSvBattleMapsetBaseData(dictionary, "mapset", ref target.mapset, ref stringBuilder);
        ParseStructArray_SSvMessageTitleBaseData(dictionary, "msg_title_base", ref target.msg_title_base, ref stringBuilder);
        ParseStructArray_SSvMessageSerifBaseData(dictionary, "msg_serif_base", ref target.msg_serif_base, ref stringBuilder);
        // card_exp is the one single-object read in this reply. Every other call here fills an
        // array.
        ParseStruct_SSvCardExpBaseData(dictionary, "card_exp", ref target.card_exp, ref stringBuilder);
        ParseStructArray_SSvUserRankBaseData(dictionary, "user_rank", ref target.user_rank, ref stringBuilder);
        ParseStructArray_SSvBannerBaseData(dictionary, "banner", ref target.banner, ref stringBuilder);
        // The key is telop_json, yet it goes through a struct-array reader like its neighbours, so
        // the helper decides what the value becomes.
        ParseStructArray_SSvTelopMessageBaseData(dictionary, "telop_json", ref target.telop_json, ref stringBuilder);
        ParseStructArray_SSvMissionPremiumBaseData(dictionary, "mission_premium", ref target.mission_premium, ref stringBuilder);
        ParseStructArray_SSvSakabaBaseData(dictionary, "sakaba", ref target.sakaba, ref stringBuilder);
        ParseStructArray_SSvSocialAchievementBaseData(dictionary, "social_achievement", ref target.social_achievement, ref stringBuilder);
        ParseStructArray_SSvItemBaseData(dictionary, "item", ref target.item, ref stringBuilder);
        ParseStructArray_SSvQuestCat1BaseData(dictionary, "quest_cat", ref target.quest_cat, ref stringBuilder);
        ParseStructArray_SSvStageBaseData(dictionary, "stage", ref target.stage, ref stringBuilder);
        ParseStructArray_SSvCombineEvolveBaseData(dictionary, "combine_evolve", ref target.combine_evolve, ref stringBuilder);
        ParseStructArray_SSvCombineEvolveCostBaseData(dictionary, "combine_evolve_cost", ref target.combine_evolve_cost, ref stringBuilder);
        ParseStructArray_SSvCombineEnergyBaseData(dictionary, "combine_energy", ref target.combine_energy, ref stringBuilder);
        ParseStructArray_SSvHelpBaseData(dictionary, "help", ref target.help, ref stringBuilder);
        ParseStructArray_SSvArenaRensyoBonusBaseData(dictionary, "arena_bonus", ref target.arena_bonus, ref stringBuilder);
        ParseStructArray_SSvUnitRoleBalanceBaseData(dictionary, "role_balance", ref target.role_balance, ref stringBuilder);
        ParseStructArray_SSvUnitRoleBalanceArenaBaseData(dictionary, "role_balance_arena", ref target.role_balance_arena, ref stringBuilder);
        ParseStructArray_SSvTwitterBaseData(dictionary, "twitter", ref target.twitter, ref stringBuilder);
        ParseStructArray_SSvArenaPartsBaseData(dictionary, "arena_parts", ref target.arena_parts, ref stringBuilder);
        ParseStructArray_SSvQuestArenaSeihaBaseData(dictionary, "quest_arena_seiha", ref target.quest_arena_seiha, ref stringBuilder);
        ParseStructArray_SSvArenaPartsMainBaseData(dictionary, "arena_parts_main", ref target.arena_parts_main, ref stringBuilder);
        ParseStructArray_SSvMessageGekitaiBaseData(dictionary, "msg_gekitai_base", ref target.msg_gekitai_base, ref stringBuilder);
        ParseStructArray_SSvGuildRecommendTitleBaseData(dictionary, "recommend_title", ref target.recommend_title, ref stringBuilder);
        ParseStructArray_SSvGuildGradeBaseData(dictionary, "guild_grade", ref target.guild_grade, ref stringBuilder);
        ParseStructArray_SSvMultiBossAppearBaseData(dictionary, "multi_boss_appear", ref target.multi_boss_appear, ref stringBuilder);
        ParseStructArray_SSvItemConvertBaseData(dictionary, "item_convert", ref target.item_convert, ref stringBuilder);
        ParseStructArray_SSvSortFilterBaseData(dictionary, "sort_filter", ref target.sort_filter, ref stringBuilder);
        ParseStructArray_SSvMessageFilterCategoryBaseData(dictionary, "msg_filter_category", ref target.msg_filter_category, ref stringBuilder);
        ParseStructArray_SSvMessageFilterEffectBaseData(dictionary, "msg_filter_effect", ref target.msg_filter_effect, ref stringBuilder);
        ParseStructArray_SSvCrossomegaCombinationBaseData(dictionary, "crossomega_combi", ref target.crossomega_combi, ref stringBuilder);
        ParseStructArray_SSvCrossomegaEvolveBaseData(dictionary, "crossomega_evolve", ref target.crossomega_evolve, ref stringBuilder);
        // After this yield, the iterator's next MoveNext returns false.
        yield return null;
    }

    /// <summary>GameGetBaseDataSkillArenaResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGetBaseDataSkillArenaResponse(Dictionary<string, object> dictionary, GameGetBaseDataSkillArenaResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // skill_unit_arena is read with the SSvSkillUnitBaseData reader, the same as skill_unit in
        // GameGetBaseDataSkillResponse, so both fields have one element type.
        ParseStructArray_SSvSkillUnitBaseData(dictionary, "skill_unit_arena", ref target.skill_unit_arena, ref stringBuilder);
        ParseStructArray_SSvSkillMindArenaBaseData(dictionary, "skill_mind_arena", ref target.skill_mind_arena, ref stringBuilder);
        ParseStructArray_SSvSkillLeaderBaseData(dictionary, "skill_leader_arena", ref target.skill_leader_arena, ref stringBuilder);
        // skill_finisher_arena, skill_finisher_omega_arena and skill_finisher_crossomega_arena all
        // use the SSvSkillFinisherArenaBaseData reader.
        ParseStructArray_SSvSkillFinisherArenaBaseData(dictionary, "skill_finisher_arena", ref target.skill_finisher_arena, ref stringBuilder);
        ParseStructArray_SSvSkillCaptainArenaBaseData(dictionary, "skill_captain_arena", ref target.skill_captain_arena, ref stringBuilder);
        ParseStructArray_SSvSkillSupportBaseData(dictionary, "skill_support_arena", ref target.skill_support_arena, ref stringBuilder);
        // This key shares its reader with skill_finisher_arena, so the two fields differ only by
        // key.
        ParseStructArray_SSvSkillFinisherArenaBaseData(dictionary, "skill_finisher_omega_arena", ref target.skill_finisher_omega_arena, ref stringBuilder);
        ParseStructArray_SSvSkillFinisherCaptainArenaBaseData(dictionary, "skill_finisher_captain_arena", ref target.skill_finisher_captain_arena, ref stringBuilder);
        ParseStructArray_SSvSkillFinisherArenaBaseData(dictionary, "skill_finisher_crossomega_arena", ref target.skill_finisher_crossomega_arena, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGetBaseDataSkillResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGetBaseDataSkillResponse(Dictionary<string, object> dictionary, GameGetBaseDataSkillResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvSkillUnitBaseData(dictionary, "skill_unit", ref target.skill_unit, ref stringBuilder);
        ParseStructArray_SSvSkillMindBaseData(dictionary, "skill_mind", ref target.skill_mind, ref stringBuilder);
        ParseStructArray_SSvSkillLeaderBaseData(dictionary, "skill_leader", ref target.skill_leader, ref stringBuilder);
        ParseStructArray_SSvSkillFinisherBaseData(dictionary, "skill_finisher", ref target.skill_finisher, ref stringBuilder);
        ParseStructArray_SSvSkillCaptainBaseData(dictionary, "skill_captain", ref target.skill_captain, ref stringBuilder);
        ParseStructArray_SSvSkillSupportBaseData(dictionary, "skill_support", ref target.skill_support, ref stringBuilder);
        // skill_exp and skill_gekitai are read here but have no counterpart in the arena skill
        // reply.
        ParseStructArray_SSvSkillExperienceBaseData(dictionary, "skill_exp", ref target.skill_exp, ref stringBuilder);
        ParseStructArray_SSvSkillGekitaiBonusBaseData(dictionary, "skill_gekitai", ref target.skill_gekitai, ref stringBuilder);
        // skill_finisher, skill_finisher_omega and skill_finisher_crossomega share the
        // SSvSkillFinisherBaseData reader.
        ParseStructArray_SSvSkillFinisherBaseData(dictionary, "skill_finisher_omega", ref target.skill_finisher_omega, ref stringBuilder);
        ParseStructArray_SSvSkillFinisherCaptainBaseData(dictionary, "skill_finisher_captain", ref target.skill_finisher_captain, ref stringBuilder);
        ParseStructArray_SSvSkillFinisherBaseData(dictionary, "skill_finisher_crossomega", ref target.skill_finisher_crossomega, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGetBaseDataUnitParamArenaResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGetBaseDataUnitParamArenaResponse(Dictionary<string, object> dictionary, GameGetBaseDataUnitParamArenaResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // unit is read as SSvUnitParamArenaBaseData, and total is an int after it.
        ParseStructArray_SSvUnitParamArenaBaseData(dictionary, "unit", ref target.unit, ref stringBuilder);
        ParseInt(dictionary, "total", ref target.total, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGetBaseDataUnitResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGetBaseDataUnitResponse(Dictionary<string, object> dictionary, GameGetBaseDataUnitResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // unit here uses the SSvUnitBaseData2 reader, so its element type differs from the arena
        // variant's.
        ParseStructArray_SSvUnitBaseData2(dictionary, "unit", ref target.unit, ref stringBuilder);
        ParseInt(dictionary, "total", ref target.total, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGetServerTmResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGetServerTmResponse(Dictionary<string, object> dictionary, GameGetServerTmResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // server_tm is the only field and is read as a long.
        ParseLong(dictionary, "server_tm", ref target.server_tm, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGuildArenaDetailLogResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildArenaDetailLogResponse(Dictionary<string, object> dictionary, GameGuildArenaDetailLogResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // These are the same keys, helpers and order as in GameArenaDetailLogResponse, starting
        // with a long log_id.
        ParseLong(dictionary, "log_id", ref target.log_id, ref stringBuilder);
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseInt(dictionary, "rslt", ref target.rslt, ref stringBuilder);
        ParseStructArray_SSvArenaDetailLogInfo(dictionary, "user_info_list", ref target.user_info_list, ref stringBuilder);
        ParseStructArray_SSvArenaParty(dictionary, "party_own", ref target.party_own, ref stringBuilder);
        ParseStructArray_SSvArenaParty(dictionary, "party_tgt", ref target.party_tgt, ref stringBuilder);
        ParseInt(dictionary, "info_state", ref target.info_state, ref stringBuilder);
        ParseStructArray_SSvArenaDefeatInfo(dictionary, "own_info_list", ref target.own_info_list, ref stringBuilder);
        ParseStructArray_SSvArenaDefeatInfo(dictionary, "tgt_info_list", ref target.tgt_info_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGuildArenaLogResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildArenaLogResponse(Dictionary<string, object> dictionary, GameGuildArenaLogResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // list is read as SSvArenaLogList elements, the same reader as in GameArenaLogResponse.
        ParseStructArray_SSvArenaLogList(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGuildArenaMatchListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildArenaMatchListResponse(Dictionary<string, object> dictionary, GameGuildArenaMatchListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // list is read as SSvGuildArenaMatchData, which differs from the arena match list's
        // element type.
        ParseStructArray_SSvGuildArenaMatchData(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGuildArenaMatchPlayResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildArenaMatchPlayResponse(Dictionary<string, object> dictionary, GameGuildArenaMatchPlayResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // These match the three keys of the arena play replies: a long log_id and two
        // SSvArenaParty arrays.
        ParseLong(dictionary, "log_id", ref target.log_id, ref stringBuilder);
        ParseStructArray_SSvArenaParty(dictionary, "party_own", ref target.party_own, ref stringBuilder);
        ParseStructArray_SSvArenaParty(dictionary, "party_tgt", ref target.party_tgt, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGuildArenaMatchResultResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildArenaMatchResultResponse(Dictionary<string, object> dictionary, GameGuildArenaMatchResultResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // There is no reply-specific key to read.
        yield return null;
        yield return null;
    }

    /// <summary>GameGuildArenaPartyListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildArenaPartyListResponse(Dictionary<string, object> dictionary, GameGuildArenaPartyListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // Two party arrays with one reader, but no cost_limit, unlike GameArenaPartyListResponse.
        ParseStructArray_SSvArenaParty(dictionary, "party_own", ref target.party_own, ref stringBuilder);
        ParseStructArray_SSvArenaParty(dictionary, "party_tgt", ref target.party_tgt, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGuildChangeAuthorityResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildChangeAuthorityResponse(Dictionary<string, object> dictionary, GameGuildChangeAuthorityResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // mem_list is read with the SSvGuildMemberProfileList reader, as in the other guild
        // replies that return members.
        ParseStructArray_SSvGuildMemberProfileList(dictionary, "mem_list", ref target.mem_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGuildCreateResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildCreateResponse(Dictionary<string, object> dictionary, GameGuildCreateResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // There are no reply-specific fields. The second step does nothing before the final yield.
        yield return null;
        yield return null;
    }

    /// <summary>GameGuildFiredResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildFiredResponse(Dictionary<string, object> dictionary, GameGuildFiredResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // The same mem_list reader as the other member-returning guild replies.
        ParseStructArray_SSvGuildMemberProfileList(dictionary, "mem_list", ref target.mem_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGuildFollowListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildFollowListResponse(Dictionary<string, object> dictionary, GameGuildFollowListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvGuildList(dictionary, "guild_list", ref target.guild_list, ref stringBuilder);
        // flw_num and max_flw_num are ints read after the guild list.
        ParseInt(dictionary, "flw_num", ref target.flw_num, ref stringBuilder);
        ParseInt(dictionary, "max_flw_num", ref target.max_flw_num, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGuildFollowResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildFollowResponse(Dictionary<string, object> dictionary, GameGuildFollowResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // This reply writes nothing of its own.
        yield return null;
        yield return null;
    }

    /// <summary>GameGuildGetJoinRequestListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildGetJoinRequestListResponse(Dictionary<string, object> dictionary, GameGuildGetJoinRequestListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // req_list is read with the SSvGuildJoinRequstList reader, as in the accept, reject and
        // guild replies.
        ParseStructArray_SSvGuildJoinRequstList(dictionary, "req_list", ref target.req_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGuildGetMemberProfileListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildGetMemberProfileListResponse(Dictionary<string, object> dictionary, GameGuildGetMemberProfileListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // mem_list is the only field.
        ParseStructArray_SSvGuildMemberProfileList(dictionary, "mem_list", ref target.mem_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGuildGetResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildGetResponse(Dictionary<string, object> dictionary, GameGuildGetResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "guild_id", ref target.guild_id, ref stringBuilder);
        // condition_list is an int array read after the int guild_id.
        ParseIntArray(dictionary, "condition_list", ref target.condition_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGuildJoinRequestAcceptResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildJoinRequestAcceptResponse(Dictionary<string, object> dictionary, GameGuildJoinRequestAcceptResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // mem_list and req_list are filled in one step, so both are present together after the
        // second MoveNext.
        ParseStructArray_SSvGuildMemberProfileList(dictionary, "mem_list", ref target.mem_list, ref stringBuilder);
        ParseStructArray_SSvGuildJoinRequstList(dictionary, "req_list", ref target.req_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGuildJoinRequestRejectResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildJoinRequestRejectResponse(Dictionary<string, object> dictionary, GameGuildJoinRequestRejectResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // req_list alone, with the same reader.
        ParseStructArray_SSvGuildJoinRequstList(dictionary, "req_list", ref target.req_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGuildJoinRequestResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildJoinRequestResponse(Dictionary<string, object> dictionary, GameGuildJoinRequestResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // is_join is an int read with ParseInt.
        ParseInt(dictionary, "is_join", ref target.is_join, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGuildLeaveResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildLeaveResponse(Dictionary<string, object> dictionary, GameGuildLeaveResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // There is nothing to parse after the common part.
        yield return null;
        yield return null;
    }

    /// <summary>GameGuildResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildResponse(Dictionary<string, object> dictionary, GameGuildResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // After this yield, 38 keys are read in one step: mostly ints, plus strings, longs and
        // struct arrays.
        yield return null;
        ParseInt(dictionary, "is_myguild", ref target.is_myguild, ref stringBuilder);
        ParseInt(dictionary, "guild_id", ref target.guild_id, ref stringBuilder);
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        ParseString(dictionary, "master_name", ref target.master_name, ref stringBuilder);
        ParseInt(dictionary, "master_icon_bid", ref target.master_icon_bid, ref stringBuilder);
        ParseInt(dictionary, "master_icon_tid", ref target.master_icon_tid, ref stringBuilder);
        ParseInt(dictionary, "mem_num", ref target.mem_num, ref stringBuilder);
        ParseInt(dictionary, "max_mem_num", ref target.max_mem_num, ref stringBuilder);
        ParseInt(dictionary, "grade", ref target.grade, ref stringBuilder);
        ParseInt(dictionary, "title", ref target.title, ref stringBuilder);
        ParseInt(dictionary, "condition", ref target.condition, ref stringBuilder);
        ParseInt(dictionary, "policy", ref target.policy, ref stringBuilder);
        ParseInt(dictionary, "approve", ref target.approve, ref stringBuilder);
        ParseInt(dictionary, "c_limit", ref target.c_limit, ref stringBuilder);
        ParseInt(dictionary, "authority", ref target.authority, ref stringBuilder);
        ParseInt(dictionary, "i_bid", ref target.i_bid, ref stringBuilder);
        // i_uid and create_ts are the only longs. The other numeric keys here are ints.
        ParseLong(dictionary, "i_uid", ref target.i_uid, ref stringBuilder);
        ParseString(dictionary, "comment", ref target.comment, ref stringBuilder);
        // mem_list and req_list use the same readers as in the separate member and request
        // replies.
        ParseStructArray_SSvGuildMemberProfileList(dictionary, "mem_list", ref target.mem_list, ref stringBuilder);
        ParseStructArray_SSvGuildJoinRequstList(dictionary, "req_list", ref target.req_list, ref stringBuilder);
        ParseInt(dictionary, "is_flw", ref target.is_flw, ref stringBuilder);
        ParseInt(dictionary, "flwr_num", ref target.flwr_num, ref stringBuilder);
        ParseInt(dictionary, "en_join_req", ref target.en_join_req, ref stringBuilder);
        ParseInt(dictionary, "en_flw", ref target.en_flw, ref stringBuilder);
        ParseInt(dictionary, "en_sch", ref target.en_sch, ref stringBuilder);
        ParseInt(dictionary, "en_prf_edit", ref target.en_prf_edit, ref stringBuilder);
        ParseInt(dictionary, "en_mem_list", ref target.en_mem_list, ref stringBuilder);
        ParseInt(dictionary, "en_req_list", ref target.en_req_list, ref stringBuilder);
        ParseInt(dictionary, "en_cam_list", ref target.en_cam_list, ref stringBuilder);
        // flw_gid_list is an int array among the int flags.
        ParseIntArray(dictionary, "flw_gid_list", ref target.flw_gid_list, ref stringBuilder);
        ParseInt(dictionary, "is_grade_lvup", ref target.is_grade_lvup, ref stringBuilder);
        ParseInt(dictionary, "point", ref target.point, ref stringBuilder);
        ParseInt(dictionary, "total_point", ref target.total_point, ref stringBuilder);
        ParseStructArray_SSvGuildGradeList(dictionary, "grade_list", ref target.grade_list, ref stringBuilder);
        ParseStructArray_SSvCampaignGroupList(dictionary, "c_list", ref target.c_list, ref stringBuilder);
        // create_ts is a long read just before the final int.
        ParseLong(dictionary, "create_ts", ref target.create_ts, ref stringBuilder);
        ParseInt(dictionary, "en_guild_arena", ref target.en_guild_arena, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGuildSearchResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildSearchResponse(Dictionary<string, object> dictionary, GameGuildSearchResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // condition_list is the only field, read as an int array.
        ParseIntArray(dictionary, "condition_list", ref target.condition_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGuildSearchResultResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildSearchResultResponse(Dictionary<string, object> dictionary, GameGuildSearchResultResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // guild_list is read with the SSvGuildList reader, as in GameGuildFollowListResponse.
        ParseStructArray_SSvGuildList(dictionary, "guild_list", ref target.guild_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameGuildSetProfileResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildSetProfileResponse(Dictionary<string, object> dictionary, GameGuildSetProfileResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // Only the common part applies here.
        yield return null;
        yield return null;
    }

    /// <summary>GameGuildUnfollowResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameGuildUnfollowResponse(Dictionary<string, object> dictionary, GameGuildUnfollowResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // The second MoveNext passes this yield without writing anything.
        yield return null;
        yield return null;
    }

    /// <summary>GameHomeResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameHomeResponse(Dictionary<string, object> dictionary, GameHomeResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // The next step reads 34 keys, from single objects and struct arrays to many ints.
        yield return null;
        // user and new_stock are single objects read with ParseStruct_. The rest of the struct
        // reads here are arrays.
        ParseStruct_SSvUserStatus(dictionary, "user", ref target.user, ref stringBuilder);
        ParseStruct_SSvUserNewStock(dictionary, "new_stock", ref target.new_stock, ref stringBuilder);
        ParseStructArray_SSvUnitParty(dictionary, "party", ref target.party, ref stringBuilder);
        ParseStructArray_SSvCampaignList(dictionary, "c_list", ref target.c_list, ref stringBuilder);
        ParseInt(dictionary, "m_flg", ref target.m_flg, ref stringBuilder);
        ParseInt(dictionary, "pm_cnt", ref target.pm_cnt, ref stringBuilder);
        ParseInt(dictionary, "q_cnt", ref target.q_cnt, ref stringBuilder);
        ParseInt(dictionary, "f_cnt", ref target.f_cnt, ref stringBuilder);
        ParseInt(dictionary, "g_cnt", ref target.g_cnt, ref stringBuilder);
        ParseInt(dictionary, "ts_cnt", ref target.ts_cnt, ref stringBuilder);
        ParseInt(dictionary, "ts_max", ref target.ts_max, ref stringBuilder);
        ParseInt(dictionary, "tp_cnt", ref target.tp_cnt, ref stringBuilder);
        ParseInt(dictionary, "cs_cnt", ref target.cs_cnt, ref stringBuilder);
        ParseInt(dictionary, "main", ref target.main, ref stringBuilder);
        ParseInt(dictionary, "raid_cnt", ref target.raid_cnt, ref stringBuilder);
        ParseLong(dictionary, "server_tm", ref target.server_tm, ref stringBuilder);
        // now_event_ids is an int array, the only one in this reply.
        ParseIntArray(dictionary, "now_event_ids", ref target.now_event_ids, ref stringBuilder);
        ParseStructArray_SSvTimeLimitGacha(dictionary, "p_list", ref target.p_list, ref stringBuilder);
        ParseStructArray_SSvCpProductDataOffer(dictionary, "offer", ref target.offer, ref stringBuilder);
        ParseInt(dictionary, "arena", ref target.arena, ref stringBuilder);
        ParseInt(dictionary, "seiha_new", ref target.seiha_new, ref stringBuilder);
        ParseInt(dictionary, "gekitai_event_flg", ref target.gekitai_event_flg, ref stringBuilder);
        ParseInt(dictionary, "twitter_exec_on", ref target.twitter_exec_on, ref stringBuilder);
        ParseInt(dictionary, "chat_exec_on", ref target.chat_exec_on, ref stringBuilder);
        ParseInt(dictionary, "tac_fg", ref target.tac_fg, ref stringBuilder);
        ParseStructArray_SSvItemTerm(dictionary, "term", ref target.term, ref stringBuilder);
        ParseInt(dictionary, "p_icon", ref target.p_icon, ref stringBuilder);
        ParseLong(dictionary, "p_time", ref target.p_time, ref stringBuilder);
        ParseInt(dictionary, "p_end", ref target.p_end, ref stringBuilder);
        ParseStructArray_SSvRewardPrize(dictionary, "rp_list", ref target.rp_list, ref stringBuilder);
        ParseInt(dictionary, "is_sp_login_bonus", ref target.is_sp_login_bonus, ref stringBuilder);
        // pilot_list is read with the SSvInventoryPilotChip array reader, the same as the list key
        // in GameInventoryPilotChipListResponse.
        ParseStructArray_SSvInventoryPilotChip(dictionary, "pilot_list", ref target.pilot_list, ref stringBuilder);
        ParseStructArray_SSvMissionList(dictionary, "mission_list", ref target.mission_list, ref stringBuilder);
        // Ends the second step.
        yield return null;
    }

    /// <summary>GameInventoryArenaPartsListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameInventoryArenaPartsListResponse(Dictionary<string, object> dictionary, GameInventoryArenaPartsListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvInventoryArenaParts(dictionary, "list", ref target.list, ref stringBuilder);
        // c_list here uses the SSvCampaignList reader after the arena parts list.
        ParseStructArray_SSvCampaignList(dictionary, "c_list", ref target.c_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameInventoryConsumeDetailResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameInventoryConsumeDetailResponse(Dictionary<string, object> dictionary, GameInventoryConsumeDetailResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // remain_list is a long array read with ParseLongArray.
        ParseLongArray(dictionary, "remain_list", ref target.remain_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameInventoryConsumeListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameInventoryConsumeListResponse(Dictionary<string, object> dictionary, GameInventoryConsumeListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvInventory(dictionary, "list", ref target.list, ref stringBuilder);
        // tac_fg is an int, read after the inventory list.
        ParseInt(dictionary, "tac_fg", ref target.tac_fg, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameInventoryPartsListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameInventoryPartsListResponse(Dictionary<string, object> dictionary, GameInventoryPartsListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // list holds SSvInventoryParts elements, as in GameUnitSetPartsListResponse.
        ParseStructArray_SSvInventoryParts(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameInventoryPilotChipListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameInventoryPilotChipListResponse(Dictionary<string, object> dictionary, GameInventoryPilotChipListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvInventoryPilotChip(dictionary, "list", ref target.list, ref stringBuilder);
        // rc_fg is read after the pilot chip list.
        ParseInt(dictionary, "rc_fg", ref target.rc_fg, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameLoginResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameLoginResponse(Dictionary<string, object> dictionary, GameLoginResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // tutorial_seq is an int. server_tm and reboot_tm, read next, are longs.
        ParseInt(dictionary, "tutorial_seq", ref target.tutorial_seq, ref stringBuilder);
        ParseLong(dictionary, "server_tm", ref target.server_tm, ref stringBuilder);
        ParseLong(dictionary, "reboot_tm", ref target.reboot_tm, ref stringBuilder);
        ParseInt(dictionary, "is_stamp", ref target.is_stamp, ref stringBuilder);
        // stamp and help are single objects, read with the same readers as in
        // GameLoginStampResponse.
        ParseStruct_SSvLoginStamp(dictionary, "stamp", ref target.stamp, ref stringBuilder);
        ParseStruct_SSvHelpPrize(dictionary, "help", ref target.help, ref stringBuilder);
        ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
        ParseStructArray_SSvPopupBanner(dictionary, "popup_list", ref target.popup_list, ref stringBuilder);
        ParseInt(dictionary, "is_awake", ref target.is_awake, ref stringBuilder);
        // offer_ids is a long array, as in GameLoginStampResponse and GameTutorialResponse.
        ParseLongArray(dictionary, "offer_ids", ref target.offer_ids, ref stringBuilder);
        ParseInt(dictionary, "transition_exec_on", ref target.transition_exec_on, ref stringBuilder);
        ParseInt(dictionary, "transition_min", ref target.transition_min, ref stringBuilder);
        ParseInt(dictionary, "transition_max", ref target.transition_max, ref stringBuilder);
        // param_array uses the SSvOptionList reader, the same as in GameOptionGetResponse.
        ParseStructArray_SSvOptionList(dictionary, "param_array", ref target.param_array, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameLoginStampListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameLoginStampListResponse(Dictionary<string, object> dictionary, GameLoginStampListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseLong(dictionary, "server_tm", ref target.server_tm, ref stringBuilder);
        ParseInt(dictionary, "day_continue", ref target.day_continue, ref stringBuilder);
        ParseInt(dictionary, "day_total", ref target.day_total, ref stringBuilder);
        ParseStructArray_SSvLoginStampTotal(dictionary, "stamp_total", ref target.stamp_total, ref stringBuilder);
        ParseInt(dictionary, "continue_stamp_day", ref target.continue_stamp_day, ref stringBuilder);
        ParseInt(dictionary, "awake_stamp_day", ref target.awake_stamp_day, ref stringBuilder);
        // continue_stamp_image and awake_stamp_image are strings read with ParseString.
        ParseString(dictionary, "continue_stamp_image", ref target.continue_stamp_image, ref stringBuilder);
        ParseString(dictionary, "awake_stamp_image", ref target.awake_stamp_image, ref stringBuilder);
        // Both stamp detail arrays share one reader, so they have the same element type.
        ParseStructArray_SSvLoginStampDetail(dictionary, "continue_stamp_detail", ref target.continue_stamp_detail, ref stringBuilder);
        ParseStructArray_SSvLoginStampDetail(dictionary, "awake_stamp_detail", ref target.awake_stamp_detail, ref stringBuilder);
        ParseStructArray_SSvLoginStampSpecial(dictionary, "special_stamp", ref target.special_stamp, ref stringBuilder);
        ParseInt(dictionary, "is_comeback", ref target.is_comeback, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameLoginStampResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameLoginStampResponse(Dictionary<string, object> dictionary, GameLoginStampResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // This reply reads a subset of the login reply's keys with the same helpers, starting from
        // is_stamp.
        ParseInt(dictionary, "is_stamp", ref target.is_stamp, ref stringBuilder);
        ParseStruct_SSvLoginStamp(dictionary, "stamp", ref target.stamp, ref stringBuilder);
        ParseStruct_SSvHelpPrize(dictionary, "help", ref target.help, ref stringBuilder);
        ParseStructArray_SSvPopupBanner(dictionary, "popup_list", ref target.popup_list, ref stringBuilder);
        ParseInt(dictionary, "is_awake", ref target.is_awake, ref stringBuilder);
        ParseLongArray(dictionary, "offer_ids", ref target.offer_ids, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameMainPartySetResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMainPartySetResponse(Dictionary<string, object> dictionary, GameMainPartySetResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // No reply-specific keys.
        yield return null;
        yield return null;
    }

    /// <summary>GameMenuAlbumSenarioPlayResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMenuAlbumSenarioPlayResponse(Dictionary<string, object> dictionary, GameMenuAlbumSenarioPlayResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // drama is the only field, read with the SSvDramaBaseData array reader.
        ParseStructArray_SSvDramaBaseData(dictionary, "drama", ref target.drama, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameMenuAlbumSenarioResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMenuAlbumSenarioResponse(Dictionary<string, object> dictionary, GameMenuAlbumSenarioResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // tu and st are int arrays, and ev is a struct array.
        ParseIntArray(dictionary, "tu", ref target.tu, ref stringBuilder);
        ParseIntArray(dictionary, "st", ref target.st, ref stringBuilder);
        ParseStructArray_SSvEventScenario(dictionary, "ev", ref target.ev, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameMultiBattleInfoResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiBattleInfoResponse(Dictionary<string, object> dictionary, GameMultiBattleInfoResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // situation is a single SSvMultiBattleSituation object.
        ParseStruct_SSvMultiBattleSituation(dictionary, "situation", ref target.situation, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameMultiBattlePartyListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiBattlePartyListResponse(Dictionary<string, object> dictionary, GameMultiBattlePartyListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvMultiBattleParty(dictionary, "party_own", ref target.party_own, ref stringBuilder);
        // situation is a single object between two arrays. The same three keys open
        // GameMultiBattlePlayResponse.
        ParseStruct_SSvMultiBattleSituation(dictionary, "situation", ref target.situation, ref stringBuilder);
        ParseStructArray_SSvMultiBattleEnemyTeam(dictionary, "enemy_wave", ref target.enemy_wave, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameMultiBattlePartySetResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiBattlePartySetResponse(Dictionary<string, object> dictionary, GameMultiBattlePartySetResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // There is nothing to read after the common part.
        yield return null;
        yield return null;
    }

    /// <summary>GameMultiBattlePlayResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiBattlePlayResponse(Dictionary<string, object> dictionary, GameMultiBattlePlayResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvMultiBattleParty(dictionary, "party_own", ref target.party_own, ref stringBuilder);
        ParseStruct_SSvMultiBattleSituation(dictionary, "situation", ref target.situation, ref stringBuilder);
        ParseStructArray_SSvMultiBattleEnemyTeam(dictionary, "enemy_wave", ref target.enemy_wave, ref stringBuilder);
        // drama and assist are read after the three keys shared with the party list reply.
        ParseStructArray_SSvDramaBaseData(dictionary, "drama", ref target.drama, ref stringBuilder);
        ParseStructArray_SSvMultiBattleAssist(dictionary, "assist", ref target.assist, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameMultiBattleResultResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiBattleResultResponse(Dictionary<string, object> dictionary, GameMultiBattleResultResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "enemy_type", ref target.enemy_type, ref stringBuilder);
        // uniq_id is a long. The surrounding numeric keys are ints, except damage_bns, which is a
        // float.
        ParseLong(dictionary, "uniq_id", ref target.uniq_id, ref stringBuilder);
        ParseInt(dictionary, "is_destroy", ref target.is_destroy, ref stringBuilder);
        ParseInt(dictionary, "is_show_result", ref target.is_show_result, ref stringBuilder);
        ParseInt(dictionary, "boss_damage", ref target.boss_damage, ref stringBuilder);
        ParseInt(dictionary, "combo_cnt", ref target.combo_cnt, ref stringBuilder);
        // damage_bns is the only float in this reply.
        ParseFloat(dictionary, "damage_bns", ref target.damage_bns, ref stringBuilder);
        ParseInt(dictionary, "bonus_dmg", ref target.bonus_dmg, ref stringBuilder);
        ParseInt(dictionary, "assist_dmg", ref target.assist_dmg, ref stringBuilder);
        ParseStructArray_SSvBoxRewardPrize(dictionary, "reward_list", ref target.reward_list, ref stringBuilder);
        ParseStruct_SSvMultiPointResult(dictionary, "point_result", ref target.point_result, ref stringBuilder);
        ParseString(dictionary, "cname", ref target.cname, ref stringBuilder);
        ParseInt(dictionary, "ctype", ref target.ctype, ref stringBuilder);
        ParseStructArray_SSvCpProductDataOffer(dictionary, "offer", ref target.offer, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameMultiBattleRewardRecvResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiBattleRewardRecvResponse(Dictionary<string, object> dictionary, GameMultiBattleRewardRecvResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // pt_before, pt_after and pt_this are all longs here, while GameGekitaiPlayResponse reads
        // a pt_this key with ParseInt.
        ParseLong(dictionary, "pt_before", ref target.pt_before, ref stringBuilder);
        ParseLong(dictionary, "pt_after", ref target.pt_after, ref stringBuilder);
        ParseLong(dictionary, "pt_this", ref target.pt_this, ref stringBuilder);
        ParseStructArray_SSvBoxRewardPrize(dictionary, "reward_list", ref target.reward_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameMultiFieldResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiFieldResponse(Dictionary<string, object> dictionary, GameMultiFieldResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "interval", ref target.interval, ref stringBuilder);
        ParseInt(dictionary, "bg", ref target.bg, ref stringBuilder);
        // x_cut1, y_cut1, x_cut2 and y_cut2 are floats, while x_size and y_size after them are
        // ints.
        ParseFloat(dictionary, "x_cut1", ref target.x_cut1, ref stringBuilder);
        ParseFloat(dictionary, "y_cut1", ref target.y_cut1, ref stringBuilder);
        ParseFloat(dictionary, "x_cut2", ref target.x_cut2, ref stringBuilder);
        ParseFloat(dictionary, "y_cut2", ref target.y_cut2, ref stringBuilder);
        // x_size, y_size, x and y are ints.
        ParseInt(dictionary, "x_size", ref target.x_size, ref stringBuilder);
        ParseInt(dictionary, "y_size", ref target.y_size, ref stringBuilder);
        // cap is an int here, while GameArenaCardListResponse, GameTraderExecForShipResponse and
        // GameUserCardDetailResponse read cap as a single SSvCaptain object.
        ParseInt(dictionary, "cap", ref target.cap, ref stringBuilder);
        ParseInt(dictionary, "x", ref target.x, ref stringBuilder);
        ParseInt(dictionary, "y", ref target.y, ref stringBuilder);
        ParseInt(dictionary, "icon_id", ref target.icon_id, ref stringBuilder);
        ParseStructArray_SSvMultiOtherField(dictionary, "other", ref target.other, ref stringBuilder);
        ParseStructArray_SSvMultiFacility(dictionary, "facility", ref target.facility, ref stringBuilder);
        ParseStructArray_SSvMultiEventPoint(dictionary, "event_point", ref target.event_point, ref stringBuilder);
        ParseStructArray_SSvMultiEnemy(dictionary, "enemy", ref target.enemy, ref stringBuilder);
        ParseStructArray_SSvMultiBossPoint(dictionary, "boss_point", ref target.boss_point, ref stringBuilder);
        ParseStructArray_SSvMultiBoss(dictionary, "boss", ref target.boss, ref stringBuilder);
        ParseInt(dictionary, "mp", ref target.mp, ref stringBuilder);
        ParseInt(dictionary, "mp_max", ref target.mp_max, ref stringBuilder);
        ParseInt(dictionary, "mp_time", ref target.mp_time, ref stringBuilder);
        ParseInt(dictionary, "mp_time_max", ref target.mp_time_max, ref stringBuilder);
        ParseInt(dictionary, "mp_search", ref target.mp_search, ref stringBuilder);
        // pt_total_my, pt_total_room and server_tm are the longs. The other scalars are ints or
        // floats.
        ParseLong(dictionary, "pt_total_my", ref target.pt_total_my, ref stringBuilder);
        ParseLong(dictionary, "pt_total_room", ref target.pt_total_room, ref stringBuilder);
        ParseStructArray_SSvMultiBossResult(dictionary, "boss_result", ref target.boss_result, ref stringBuilder);
        ParseStruct_SSvMultiPointResult(dictionary, "point_result", ref target.point_result, ref stringBuilder);
        ParseStruct_SSvMultiAssistResult(dictionary, "assist_result", ref target.assist_result, ref stringBuilder);
        ParseStructArray_SSvMultiBehaviorRecord(dictionary, "behavior_record", ref target.behavior_record, ref stringBuilder);
        ParseLong(dictionary, "server_tm", ref target.server_tm, ref stringBuilder);
        ParseInt(dictionary, "mp_pod_flg", ref target.mp_pod_flg, ref stringBuilder);
        // All 29 reply-specific calls above run in the same MoveNext.
        yield return null;
    }

    /// <summary>GameMultiMemberInfoResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiMemberInfoResponse(Dictionary<string, object> dictionary, GameMultiMemberInfoResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // m_num is an int read before the friend list.
        ParseInt(dictionary, "m_num", ref target.m_num, ref stringBuilder);
        ParseStructArray_SSvFriendList(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameMultiMemberResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiMemberResponse(Dictionary<string, object> dictionary, GameMultiMemberResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "m_num", ref target.m_num, ref stringBuilder);
        ParseStructArray_SSvFriendList(dictionary, "list", ref target.list, ref stringBuilder);
        // party_list is read with the SSvMultiSimpleParty reader after the list and count shared
        // with the member info reply.
        ParseStructArray_SSvMultiSimpleParty(dictionary, "party_list", ref target.party_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameMultiPointRewardInfoResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiPointRewardInfoResponse(Dictionary<string, object> dictionary, GameMultiPointRewardInfoResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // pt_total is a long here, then the point reward list.
        ParseLong(dictionary, "pt_total", ref target.pt_total, ref stringBuilder);
        ParseStructArray_SSvPointRewardPrize(dictionary, "reward_list", ref target.reward_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameMultiSearchResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiSearchResponse(Dictionary<string, object> dictionary, GameMultiSearchResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvMultiEnemy(dictionary, "enemy", ref target.enemy, ref stringBuilder);
        ParseStructArray_SSvMultiTresure(dictionary, "tresure", ref target.tresure, ref stringBuilder);
        // point_result is a single object, the same reader as in GameMultiBattleResultResponse and
        // GameMultiFieldResponse.
        ParseStruct_SSvMultiPointResult(dictionary, "point_result", ref target.point_result, ref stringBuilder);
        ParseInt(dictionary, "mp", ref target.mp, ref stringBuilder);
        ParseInt(dictionary, "mp_max", ref target.mp_max, ref stringBuilder);
        ParseInt(dictionary, "mp_time", ref target.mp_time, ref stringBuilder);
        ParseInt(dictionary, "mp_time_max", ref target.mp_time_max, ref stringBuilder);
        ParseLong(dictionary, "server_tm", ref target.server_tm, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameMultiSenikiCaptainResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiSenikiCaptainResponse(Dictionary<string, object> dictionary, GameMultiSenikiCaptainResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // seniki is a single object here, GameMultiSenikiEntryResponse reads it as an array, and
        // GameMultiTopResponse reads it with ParseByte.
        ParseStruct_SSvMultiSeniki(dictionary, "seniki", ref target.seniki, ref stringBuilder);
        ParseStructArray_SSvMultiCaptain(dictionary, "captain", ref target.captain, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameMultiSenikiEntryResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiSenikiEntryResponse(Dictionary<string, object> dictionary, GameMultiSenikiEntryResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // This reply uses the array form of seniki.
        ParseStructArray_SSvMultiSeniki(dictionary, "seniki", ref target.seniki, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameMultiSenikiEntryResultResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiSenikiEntryResultResponse(Dictionary<string, object> dictionary, GameMultiSenikiEntryResultResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // No keys after the common part.
        yield return null;
        yield return null;
    }

    /// <summary>GameMultiSenikiEscapeResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiSenikiEscapeResponse(Dictionary<string, object> dictionary, GameMultiSenikiEscapeResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // The second MoveNext does nothing but reach this yield.
        yield return null;
        yield return null;
    }

    /// <summary>GameMultiSenikiGuildEntryResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiSenikiGuildEntryResponse(Dictionary<string, object> dictionary, GameMultiSenikiGuildEntryResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // The same seniki array reader as the entry reply.
        ParseStructArray_SSvMultiSeniki(dictionary, "seniki", ref target.seniki, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameMultiSenikiInfoResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiSenikiInfoResponse(Dictionary<string, object> dictionary, GameMultiSenikiInfoResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // end_tm is a long here, then seniki as a single object.
        ParseLong(dictionary, "end_tm", ref target.end_tm, ref stringBuilder);
        ParseStruct_SSvMultiSeniki(dictionary, "seniki", ref target.seniki, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameMultiTickerResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiTickerResponse(Dictionary<string, object> dictionary, GameMultiTickerResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // interval is an int before the ticker array.
        ParseInt(dictionary, "interval", ref target.interval, ref stringBuilder);
        ParseStructArray_SSvMultiTicker(dictionary, "ticker", ref target.ticker, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameMultiTopResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameMultiTopResponse(Dictionary<string, object> dictionary, GameMultiTopResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // seniki and guild are bytes, read with ParseByte.
        ParseByte(dictionary, "seniki", ref target.seniki, ref stringBuilder);
        ParseByte(dictionary, "guild", ref target.guild, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameNotifyCpShopOfferConfirmedResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameNotifyCpShopOfferConfirmedResponse(Dictionary<string, object> dictionary, GameNotifyCpShopOfferConfirmedResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // No reply-specific fields.
        yield return null;
        yield return null;
    }

    /// <summary>GameOfferPremiumListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameOfferPremiumListResponse(Dictionary<string, object> dictionary, GameOfferPremiumListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvCpProductDataOffer(dictionary, "offer", ref target.offer, ref stringBuilder);
        // pack_type is the only string here, read right after the offer array.
        ParseString(dictionary, "pack_type", ref target.pack_type, ref stringBuilder);
        ParseLong(dictionary, "p_time", ref target.p_time, ref stringBuilder);
        ParseInt(dictionary, "mission_fg", ref target.mission_fg, ref stringBuilder);
        ParseInt(dictionary, "bonus_cnt", ref target.bonus_cnt, ref stringBuilder);
        // mind_rate and skill_rate are floats among int and long values.
        ParseFloat(dictionary, "mind_rate", ref target.mind_rate, ref stringBuilder);
        ParseFloat(dictionary, "skill_rate", ref target.skill_rate, ref stringBuilder);
        ParseStructArray_SSvPremiumBonus(dictionary, "bonus", ref target.bonus, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameOptionGetResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameOptionGetResponse(Dictionary<string, object> dictionary, GameOptionGetResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // param_array uses the same reader as in the login reply.
        ParseStructArray_SSvOptionList(dictionary, "param_array", ref target.param_array, ref stringBuilder);
        ParseInt(dictionary, "auth_flg", ref target.auth_flg, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameOptionSetResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameOptionSetResponse(Dictionary<string, object> dictionary, GameOptionSetResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // There is nothing to parse after this yield.
        yield return null;
        yield return null;
    }

    /// <summary>GamePilotChipChangeCheckResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GamePilotChipChangeCheckResponse(Dictionary<string, object> dictionary, GamePilotChipChangeCheckResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // is_pc_btn is a byte, and title_id is an int.
        ParseByte(dictionary, "is_pc_btn", ref target.is_pc_btn, ref stringBuilder);
        ParseInt(dictionary, "title_id", ref target.title_id, ref stringBuilder);
        yield return null;
    }

    /// <summary>GamePilotChipChangeDispResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GamePilotChipChangeDispResponse(Dictionary<string, object> dictionary, GamePilotChipChangeDispResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // disp_type is a byte. image and live2d are strings.
        ParseByte(dictionary, "disp_type", ref target.disp_type, ref stringBuilder);
        ParseString(dictionary, "image", ref target.image, ref stringBuilder);
        ParseString(dictionary, "live2d", ref target.live2d, ref stringBuilder);
        yield return null;
    }

    /// <summary>GamePilotChipChangeExecResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GamePilotChipChangeExecResponse(Dictionary<string, object> dictionary, GamePilotChipChangeExecResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "bid", ref target.bid, ref stringBuilder);
        // uid is read with ParseInt here, while other uid-style keys such as l_uid are read with
        // ParseLong, so this field is an int.
        ParseInt(dictionary, "uid", ref target.uid, ref stringBuilder);
        ParseInt(dictionary, "is_new", ref target.is_new, ref stringBuilder);
        ParseInt(dictionary, "gg_id", ref target.gg_id, ref stringBuilder);
        yield return null;
    }

    /// <summary>GamePilotChipDispResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GamePilotChipDispResponse(Dictionary<string, object> dictionary, GamePilotChipDispResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // disp holds SSvPilotChipDisp elements. GamePilotChipSkillListResponse reads a disp key
        // with the SSvPilotChipDisp2 reader.
        ParseStructArray_SSvPilotChipDisp(dictionary, "disp", ref target.disp, ref stringBuilder);
        yield return null;
    }

    /// <summary>GamePilotChipGetPriceFlgResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GamePilotChipGetPriceFlgResponse(Dictionary<string, object> dictionary, GamePilotChipGetPriceFlgResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // is_ppack_price is the only field.
        ParseInt(dictionary, "is_ppack_price", ref target.is_ppack_price, ref stringBuilder);
        yield return null;
    }

    /// <summary>GamePilotChipMainResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GamePilotChipMainResponse(Dictionary<string, object> dictionary, GamePilotChipMainResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // list and tpc_fg are read in one step.
        ParseStructArray_SSvPilotChipMainList(dictionary, "list", ref target.list, ref stringBuilder);
        ParseInt(dictionary, "tpc_fg", ref target.tpc_fg, ref stringBuilder);
        yield return null;
    }

    /// <summary>GamePilotChipPersonalizeResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GamePilotChipPersonalizeResponse(Dictionary<string, object> dictionary, GamePilotChipPersonalizeResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // Only the common part is filled.
        yield return null;
        yield return null;
    }

    /// <summary>GamePilotChipRankUpResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GamePilotChipRankUpResponse(Dictionary<string, object> dictionary, GamePilotChipRankUpResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // This reply has no keys of its own.
        yield return null;
        yield return null;
    }

    /// <summary>GamePilotChipResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GamePilotChipResponse(Dictionary<string, object> dictionary, GamePilotChipResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // now is a long, then a ticket list, an int count, a campaign list and an int flag.
        ParseLong(dictionary, "now", ref target.now, ref stringBuilder);
        ParseStructArray_SSvPilotChipTicketList(dictionary, "list", ref target.list, ref stringBuilder);
        ParseInt(dictionary, "ticket_num", ref target.ticket_num, ref stringBuilder);
        ParseStructArray_SSvCampaignList(dictionary, "c_list", ref target.c_list, ref stringBuilder);
        ParseInt(dictionary, "is_new", ref target.is_new, ref stringBuilder);
        yield return null;
    }

    /// <summary>GamePilotChipSetSkillResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GamePilotChipSetSkillResponse(Dictionary<string, object> dictionary, GamePilotChipSetSkillResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // Nothing is parsed in the second step.
        yield return null;
        yield return null;
    }

    /// <summary>GamePilotChipSkillListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GamePilotChipSkillListResponse(Dictionary<string, object> dictionary, GamePilotChipSkillListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // chip is one SSvInventoryPilotChip object, while the same struct is read as an array
        // under the list key of the inventory reply.
        ParseStruct_SSvInventoryPilotChip(dictionary, "chip", ref target.chip, ref stringBuilder);
        ParseStructArray_SSvUserPilotChipSkill(dictionary, "skill", ref target.skill, ref stringBuilder);
        ParseStructArray_SSvPilotChipDisp2(dictionary, "disp", ref target.disp, ref stringBuilder);
        yield return null;
    }

    /// <summary>GamePilotChipSkillRankUpResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GamePilotChipSkillRankUpResponse(Dictionary<string, object> dictionary, GamePilotChipSkillRankUpResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // There are no reply-specific fields.
        yield return null;
        yield return null;
    }

    /// <summary>GamePremiumFreeResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GamePremiumFreeResponse(Dictionary<string, object> dictionary, GamePremiumFreeResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // The common part is the whole reply.
        yield return null;
        yield return null;
    }

    /// <summary>GamePresentListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GamePresentListResponse(Dictionary<string, object> dictionary, GamePresentListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // list holds SSvPresentList elements.
        ParseStructArray_SSvPresentList(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GamePresentRecvArenaPartsResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GamePresentRecvArenaPartsResponse(Dictionary<string, object> dictionary, GamePresentRecvArenaPartsResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // vparts is a single SSvPresentArenaParts object here, while GamePresentRecvResponse reads
        // vparts as an array.
        ParseStruct_SSvPresentArenaParts(dictionary, "vparts", ref target.vparts, ref stringBuilder);
        yield return null;
    }

    /// <summary>GamePresentRecvHistoryListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GamePresentRecvHistoryListResponse(Dictionary<string, object> dictionary, GamePresentRecvHistoryListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // list is read as SSvPresentHistoryList elements.
        ParseStructArray_SSvPresentHistoryList(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GamePresentRecvResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GamePresentRecvResponse(Dictionary<string, object> dictionary, GamePresentRecvResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // ids is a long array, followed by three int arrays.
        ParseLongArray(dictionary, "ids", ref target.ids, ref stringBuilder);
        ParseIntArray(dictionary, "new_ids", ref target.new_ids, ref stringBuilder);
        ParseIntArray(dictionary, "is_new_p", ref target.is_new_p, ref stringBuilder);
        ParseIntArray(dictionary, "new_ps_ids", ref target.new_ps_ids, ref stringBuilder);
        ParseInt(dictionary, "gg_id", ref target.gg_id, ref stringBuilder);
        ParseStructArray_SSvPresentArenaParts(dictionary, "vparts", ref target.vparts, ref stringBuilder);
        // err and err_vparts are stored as ints. This method does not act on them.
        ParseInt(dictionary, "err", ref target.err, ref stringBuilder);
        ParseInt(dictionary, "err_vparts", ref target.err_vparts, ref stringBuilder);
        yield return null;
    }

    /// <summary>GamePresentSellResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GamePresentSellResponse(Dictionary<string, object> dictionary, GamePresentSellResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // ids is a long array, then five ints. These are the same five keys as in
        // GameSellCardResponse, in the same order.
        ParseLongArray(dictionary, "ids", ref target.ids, ref stringBuilder);
        ParseInt(dictionary, "get_ring", ref target.get_ring, ref stringBuilder);
        ParseInt(dictionary, "get_gold", ref target.get_gold, ref stringBuilder);
        ParseInt(dictionary, "get_ss", ref target.get_ss, ref stringBuilder);
        ParseInt(dictionary, "before_gold", ref target.before_gold, ref stringBuilder);
        ParseInt(dictionary, "after_gold", ref target.after_gold, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameQuestArenaSeihaClearTeamResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestArenaSeihaClearTeamResponse(Dictionary<string, object> dictionary, GameQuestArenaSeihaClearTeamResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // team_list uses the SSvArenaSeihaClearTeam reader, not the SSvSeihaClearTeam reader of
        // GameQuestSeihaClearTeamResponse.
        ParseStructArray_SSvArenaSeihaClearTeam(dictionary, "team_list", ref target.team_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameQuestArenaSeihaListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestArenaSeihaListResponse(Dictionary<string, object> dictionary, GameQuestArenaSeihaListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStruct_SSvUserStatus(dictionary, "user", ref target.user, ref stringBuilder);
        ParseStructArray_SSvQuestArenaSeihaList(dictionary, "list", ref target.list, ref stringBuilder);
        ParseStructArray_SSvCampaignList(dictionary, "c_list", ref target.c_list, ref stringBuilder);
        ParseStructArray_SSvCampaignApList(dictionary, "ap_list", ref target.ap_list, ref stringBuilder);
        // term_st, term_en, next_st and next_en are longs. GameQuestSeihaListResponse uses
        // seiha_st and seiha_en in place of the first two.
        ParseLong(dictionary, "term_st", ref target.term_st, ref stringBuilder);
        ParseLong(dictionary, "term_en", ref target.term_en, ref stringBuilder);
        ParseLong(dictionary, "next_st", ref target.next_st, ref stringBuilder);
        ParseLong(dictionary, "next_en", ref target.next_en, ref stringBuilder);
        ParseInt(dictionary, "gacha_num", ref target.gacha_num, ref stringBuilder);
        // view_flg is a byte, as in the seiha list reply.
        ParseByte(dictionary, "view_flg", ref target.view_flg, ref stringBuilder);
        ParseStructArray_SSvCpProductDataOffer(dictionary, "offer", ref target.offer, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameQuestArenaSeihaPlayResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestArenaSeihaPlayResponse(Dictionary<string, object> dictionary, GameQuestArenaSeihaPlayResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // party_own and enemy_wave use the arena party and arena seiha enemy readers, followed by
        // drama.
        ParseStructArray_SSvArenaParty(dictionary, "party_own", ref target.party_own, ref stringBuilder);
        ParseStructArray_SSvArenaSeihaEnemyTeam(dictionary, "enemy_wave", ref target.enemy_wave, ref stringBuilder);
        ParseStructArray_SSvDramaBaseData(dictionary, "drama", ref target.drama, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameQuestArenaSeihaResultResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestArenaSeihaResultResponse(Dictionary<string, object> dictionary, GameQuestArenaSeihaResultResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // This reply has the same 17 keys and helpers as GameQuestSeihaResultResponse: eight ints,
        // then next_id and open_id_list instead of next_id_list.
        ParseInt(dictionary, "exp", ref target.exp, ref stringBuilder);
        ParseInt(dictionary, "skill_exp", ref target.skill_exp, ref stringBuilder);
        ParseInt(dictionary, "card_exp", ref target.card_exp, ref stringBuilder);
        ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
        ParseInt(dictionary, "before_gold", ref target.before_gold, ref stringBuilder);
        ParseInt(dictionary, "after_gold", ref target.after_gold, ref stringBuilder);
        ParseInt(dictionary, "before_exp", ref target.before_exp, ref stringBuilder);
        ParseInt(dictionary, "after_exp", ref target.after_exp, ref stringBuilder);
        // next_id is a single int here, while the quest, skip and vs result replies read
        // next_id_list as an int array.
        ParseInt(dictionary, "next_id", ref target.next_id, ref stringBuilder);
        ParseIntArray(dictionary, "open_id_list", ref target.open_id_list, ref stringBuilder);
        ParseStructArray_SSvQuestResultCard(dictionary, "card", ref target.card, ref stringBuilder);
        ParseStructArray_SSvQuestResultPrize(dictionary, "clear", ref target.clear, ref stringBuilder);
        ParseString(dictionary, "cname", ref target.cname, ref stringBuilder);
        ParseInt(dictionary, "ctype", ref target.ctype, ref stringBuilder);
        ParseFloat(dictionary, "gold_up", ref target.gold_up, ref stringBuilder);
        ParseFloat(dictionary, "exp_up", ref target.exp_up, ref stringBuilder);
        ParseInt(dictionary, "raid_unit_id", ref target.raid_unit_id, ref stringBuilder);
        ParseInt(dictionary, "raid_lv", ref target.raid_lv, ref stringBuilder);
        // offer is read in this reply and in the quest result reply, but not in the skip or vs
        // result replies.
        ParseStructArray_SSvCpProductDataOffer(dictionary, "offer", ref target.offer, ref stringBuilder);
        ParseInt(dictionary, "is_new_p", ref target.is_new_p, ref stringBuilder);
        ParseInt(dictionary, "gg_id", ref target.gg_id, ref stringBuilder);
        ParseStructArray_SSvQuestUnitOpen(dictionary, "quest_unit", ref target.quest_unit, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameQuestListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestListResponse(Dictionary<string, object> dictionary, GameQuestListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // After this yield, 40 keys are read in one step.
        yield return null;
        ParseStruct_SSvUserStatus(dictionary, "user", ref target.user, ref stringBuilder);
        ParseStructArray_SSvQuestList(dictionary, "list", ref target.list, ref stringBuilder);
        ParseStructArray_SSvCampaignList(dictionary, "c_list", ref target.c_list, ref stringBuilder);
        ParseStructArray_SSvCampaignApList(dictionary, "ap_list", ref target.ap_list, ref stringBuilder);
        ParseInt(dictionary, "m_flg", ref target.m_flg, ref stringBuilder);
        ParseInt(dictionary, "s_cnt", ref target.s_cnt, ref stringBuilder);
        ParseInt(dictionary, "clg_cnt", ref target.clg_cnt, ref stringBuilder);
        ParseInt(dictionary, "e_cnt", ref target.e_cnt, ref stringBuilder);
        ParseInt(dictionary, "y_cnt", ref target.y_cnt, ref stringBuilder);
        ParseInt(dictionary, "s_num", ref target.s_num, ref stringBuilder);
        ParseInt(dictionary, "clg_num", ref target.clg_num, ref stringBuilder);
        ParseInt(dictionary, "crc_num", ref target.crc_num, ref stringBuilder);
        ParseInt(dictionary, "e_num", ref target.e_num, ref stringBuilder);
        ParseInt(dictionary, "y_num", ref target.y_num, ref stringBuilder);
        // The touha_ values mix ints, longs and one string. Each goes through the helper that
        // matches its field's type.
        ParseInt(dictionary, "touha_rank", ref target.touha_rank, ref stringBuilder);
        ParseLong(dictionary, "touha_pt", ref target.touha_pt, ref stringBuilder);
        ParseLong(dictionary, "touha_pt_next", ref target.touha_pt_next, ref stringBuilder);
        ParseLong(dictionary, "touha_st", ref target.touha_st, ref stringBuilder);
        ParseLong(dictionary, "touha_en", ref target.touha_en, ref stringBuilder);
        ParseInt(dictionary, "touha_reward_type", ref target.touha_reward_type, ref stringBuilder);
        ParseInt(dictionary, "touha_reward_id", ref target.touha_reward_id, ref stringBuilder);
        ParseInt(dictionary, "touha_g_cnt", ref target.touha_g_cnt, ref stringBuilder);
        ParseInt(dictionary, "touha_fever_type", ref target.touha_fever_type, ref stringBuilder);
        ParseInt(dictionary, "touha_item_cnt", ref target.touha_item_cnt, ref stringBuilder);
        ParseInt(dictionary, "touha_fever_add", ref target.touha_fever_add, ref stringBuilder);
        ParseInt(dictionary, "touha_chip_cnt", ref target.touha_chip_cnt, ref stringBuilder);
        ParseLong(dictionary, "touha_fever_time", ref target.touha_fever_time, ref stringBuilder);
        ParseString(dictionary, "touha_name", ref target.touha_name, ref stringBuilder);
        ParseInt(dictionary, "touha_equip", ref target.touha_equip, ref stringBuilder);
        ParseInt(dictionary, "touha_rarity", ref target.touha_rarity, ref stringBuilder);
        ParseLong(dictionary, "c_time", ref target.c_time, ref stringBuilder);
        ParseLong(dictionary, "server_tm", ref target.server_tm, ref stringBuilder);
        ParseInt(dictionary, "kourin_chip_cnt", ref target.kourin_chip_cnt, ref stringBuilder);
        // touha_chip_open and kourin_chip_open are bytes, read with ParseByte.
        ParseByte(dictionary, "touha_chip_open", ref target.touha_chip_open, ref stringBuilder);
        ParseByte(dictionary, "kourin_chip_open", ref target.kourin_chip_open, ref stringBuilder);
        ParseStruct_SSvRaidInfo(dictionary, "raid_info", ref target.raid_info, ref stringBuilder);
        ParseStructArray_SSvRaidBossInfo(dictionary, "raid_list", ref target.raid_list, ref stringBuilder);
        ParseInt(dictionary, "review_flg", ref target.review_flg, ref stringBuilder);
        // close_list is the final int array read in this reply.
        ParseIntArray(dictionary, "close_list", ref target.close_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameQuestPlayBattleNoneResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestPlayBattleNoneResponse(Dictionary<string, object> dictionary, GameQuestPlayBattleNoneResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // next_id_list is an int array, followed by prize, reward and drama arrays.
        ParseIntArray(dictionary, "next_id_list", ref target.next_id_list, ref stringBuilder);
        ParseStructArray_SSvQuestResultPrize(dictionary, "clear", ref target.clear, ref stringBuilder);
        ParseInt(dictionary, "is_new_p", ref target.is_new_p, ref stringBuilder);
        ParseStructArray_SSvTouhaRewardList(dictionary, "touha_pt_reward", ref target.touha_pt_reward, ref stringBuilder);
        ParseStructArray_SSvDramaBaseData(dictionary, "drama", ref target.drama, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameQuestPlayResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestPlayResponse(Dictionary<string, object> dictionary, GameQuestPlayResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvEnemyWave(dictionary, "enemy_wave", ref target.enemy_wave, ref stringBuilder);
        ParseStructArray_SSvEnemyDrop(dictionary, "drop_list", ref target.drop_list, ref stringBuilder);
        ParseStructArray_SSvEnemyRank(dictionary, "rank_list", ref target.rank_list, ref stringBuilder);
        ParseStructArray_SSvDramaBaseData(dictionary, "drama", ref target.drama, ref stringBuilder);
        ParseInt(dictionary, "fe_result", ref target.fe_result, ref stringBuilder);
        ParseInt(dictionary, "event_id", ref target.event_id, ref stringBuilder);
        // bgm_change is a byte here and in GameRaidPlayResponse.
        ParseByte(dictionary, "bgm_change", ref target.bgm_change, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameQuestResultResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestResultResponse(Dictionary<string, object> dictionary, GameQuestResultResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // The next step reads 33 keys, the longest of the result replies.
        ParseInt(dictionary, "exp", ref target.exp, ref stringBuilder);
        ParseInt(dictionary, "skill_exp", ref target.skill_exp, ref stringBuilder);
        ParseInt(dictionary, "card_exp", ref target.card_exp, ref stringBuilder);
        ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
        ParseInt(dictionary, "before_gold", ref target.before_gold, ref stringBuilder);
        ParseInt(dictionary, "after_gold", ref target.after_gold, ref stringBuilder);
        ParseInt(dictionary, "before_exp", ref target.before_exp, ref stringBuilder);
        ParseInt(dictionary, "after_exp", ref target.after_exp, ref stringBuilder);
        ParseIntArray(dictionary, "next_id_list", ref target.next_id_list, ref stringBuilder);
        ParseStructArray_SSvQuestResultCard(dictionary, "card", ref target.card, ref stringBuilder);
        ParseStructArray_SSvQuestResultPrize(dictionary, "drop", ref target.drop, ref stringBuilder);
        ParseStructArray_SSvQuestResultPrize(dictionary, "comp", ref target.comp, ref stringBuilder);
        ParseStructArray_SSvQuestResultPrize(dictionary, "clear", ref target.clear, ref stringBuilder);
        ParseStructArray_SSvQuestResultPrize(dictionary, "bonus", ref target.bonus, ref stringBuilder);
        // rank is a single SSvQuestResultRank object here, while the ranking replies read a rank
        // key with ParseInt.
        ParseStruct_SSvQuestResultRank(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseIntArray(dictionary, "pb_cards", ref target.pb_cards, ref stringBuilder);
        ParseString(dictionary, "cname", ref target.cname, ref stringBuilder);
        ParseInt(dictionary, "ctype", ref target.ctype, ref stringBuilder);
        ParseFloat(dictionary, "gold_up", ref target.gold_up, ref stringBuilder);
        ParseFloat(dictionary, "exp_up", ref target.exp_up, ref stringBuilder);
        // touha_fever_now and touha_fever are ints, and touha_fever_rate is a float.
        ParseInt(dictionary, "touha_fever_now", ref target.touha_fever_now, ref stringBuilder);
        ParseInt(dictionary, "touha_fever", ref target.touha_fever, ref stringBuilder);
        ParseFloat(dictionary, "touha_fever_rate", ref target.touha_fever_rate, ref stringBuilder);
        ParseStructArray_SSvTouhaRewardList(dictionary, "touha_pt_reward", ref target.touha_pt_reward, ref stringBuilder);
        ParseInt(dictionary, "raid_unit_id", ref target.raid_unit_id, ref stringBuilder);
        ParseInt(dictionary, "raid_lv", ref target.raid_lv, ref stringBuilder);
        ParseInt(dictionary, "touha_ability_up_flg", ref target.touha_ability_up_flg, ref stringBuilder);
        ParseInt(dictionary, "raid_ability_up_flg", ref target.raid_ability_up_flg, ref stringBuilder);
        ParseInt(dictionary, "kourin_ability_up_flg", ref target.kourin_ability_up_flg, ref stringBuilder);
        ParseStructArray_SSvCpProductDataOffer(dictionary, "offer", ref target.offer, ref stringBuilder);
        ParseInt(dictionary, "is_new_p", ref target.is_new_p, ref stringBuilder);
        ParseInt(dictionary, "gg_id", ref target.gg_id, ref stringBuilder);
        ParseStructArray_SSvQuestUnitOpen(dictionary, "quest_unit", ref target.quest_unit, ref stringBuilder);
        // Ends the second step. A third MoveNext returns false.
        yield return null;
    }

    /// <summary>GameQuestSeihaClearTeamResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestSeihaClearTeamResponse(Dictionary<string, object> dictionary, GameQuestSeihaClearTeamResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // team is read as SSvSeihaClearTeam elements.
        ParseStructArray_SSvSeihaClearTeam(dictionary, "team", ref target.team, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameQuestSeihaListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestSeihaListResponse(Dictionary<string, object> dictionary, GameQuestSeihaListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStruct_SSvUserStatus(dictionary, "user", ref target.user, ref stringBuilder);
        ParseStructArray_SSvQuestSeihaList(dictionary, "list", ref target.list, ref stringBuilder);
        ParseStructArray_SSvCampaignList(dictionary, "c_list", ref target.c_list, ref stringBuilder);
        ParseStructArray_SSvCampaignApList(dictionary, "ap_list", ref target.ap_list, ref stringBuilder);
        // seiha_st, seiha_en, next_st and next_en are longs.
        ParseLong(dictionary, "seiha_st", ref target.seiha_st, ref stringBuilder);
        ParseLong(dictionary, "seiha_en", ref target.seiha_en, ref stringBuilder);
        ParseLong(dictionary, "next_st", ref target.next_st, ref stringBuilder);
        ParseLong(dictionary, "next_en", ref target.next_en, ref stringBuilder);
        ParseInt(dictionary, "gacha_num", ref target.gacha_num, ref stringBuilder);
        ParseByte(dictionary, "view_flg", ref target.view_flg, ref stringBuilder);
        ParseStructArray_SSvCpProductDataOffer(dictionary, "offer", ref target.offer, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameQuestSeihaPlayResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestSeihaPlayResponse(Dictionary<string, object> dictionary, GameQuestSeihaPlayResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // These are the only two arrays: enemy_wave with the SSvEnemyWave reader, and drama.
        ParseStructArray_SSvEnemyWave(dictionary, "enemy_wave", ref target.enemy_wave, ref stringBuilder);
        ParseStructArray_SSvDramaBaseData(dictionary, "drama", ref target.drama, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameQuestSeihaResultResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestSeihaResultResponse(Dictionary<string, object> dictionary, GameQuestSeihaResultResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "exp", ref target.exp, ref stringBuilder);
        ParseInt(dictionary, "skill_exp", ref target.skill_exp, ref stringBuilder);
        ParseInt(dictionary, "card_exp", ref target.card_exp, ref stringBuilder);
        ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
        ParseInt(dictionary, "before_gold", ref target.before_gold, ref stringBuilder);
        ParseInt(dictionary, "after_gold", ref target.after_gold, ref stringBuilder);
        ParseInt(dictionary, "before_exp", ref target.before_exp, ref stringBuilder);
        ParseInt(dictionary, "after_exp", ref target.after_exp, ref stringBuilder);
        // next_id is an int and open_id_list an int array, as in the arena seiha result reply.
        ParseInt(dictionary, "next_id", ref target.next_id, ref stringBuilder);
        ParseIntArray(dictionary, "open_id_list", ref target.open_id_list, ref stringBuilder);
        ParseStructArray_SSvQuestResultCard(dictionary, "card", ref target.card, ref stringBuilder);
        ParseStructArray_SSvQuestResultPrize(dictionary, "clear", ref target.clear, ref stringBuilder);
        ParseString(dictionary, "cname", ref target.cname, ref stringBuilder);
        ParseInt(dictionary, "ctype", ref target.ctype, ref stringBuilder);
        ParseFloat(dictionary, "gold_up", ref target.gold_up, ref stringBuilder);
        ParseFloat(dictionary, "exp_up", ref target.exp_up, ref stringBuilder);
        ParseInt(dictionary, "raid_unit_id", ref target.raid_unit_id, ref stringBuilder);
        ParseInt(dictionary, "raid_lv", ref target.raid_lv, ref stringBuilder);
        ParseStructArray_SSvCpProductDataOffer(dictionary, "offer", ref target.offer, ref stringBuilder);
        ParseInt(dictionary, "is_new_p", ref target.is_new_p, ref stringBuilder);
        ParseInt(dictionary, "gg_id", ref target.gg_id, ref stringBuilder);
        ParseStructArray_SSvQuestUnitOpen(dictionary, "quest_unit", ref target.quest_unit, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameQuestSkipResultResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestSkipResultResponse(Dictionary<string, object> dictionary, GameQuestSkipResultResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // This reply lacks clear, bonus, rank, offer and is_new_p, which GameQuestResultResponse
        // has. The other keys are read with the same helpers in the same order.
        ParseInt(dictionary, "exp", ref target.exp, ref stringBuilder);
        ParseInt(dictionary, "skill_exp", ref target.skill_exp, ref stringBuilder);
        ParseInt(dictionary, "card_exp", ref target.card_exp, ref stringBuilder);
        ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
        ParseInt(dictionary, "before_gold", ref target.before_gold, ref stringBuilder);
        ParseInt(dictionary, "after_gold", ref target.after_gold, ref stringBuilder);
        ParseInt(dictionary, "before_exp", ref target.before_exp, ref stringBuilder);
        ParseInt(dictionary, "after_exp", ref target.after_exp, ref stringBuilder);
        ParseIntArray(dictionary, "next_id_list", ref target.next_id_list, ref stringBuilder);
        ParseStructArray_SSvQuestResultCard(dictionary, "card", ref target.card, ref stringBuilder);
        ParseStructArray_SSvQuestResultPrize(dictionary, "drop", ref target.drop, ref stringBuilder);
        ParseStructArray_SSvQuestResultPrize(dictionary, "comp", ref target.comp, ref stringBuilder);
        // pb_cards is an int array here, while other replies read pb_cards as an SSvPresentCard
        // struct array.
        ParseIntArray(dictionary, "pb_cards", ref target.pb_cards, ref stringBuilder);
        ParseString(dictionary, "cname", ref target.cname, ref stringBuilder);
        ParseInt(dictionary, "ctype", ref target.ctype, ref stringBuilder);
        ParseFloat(dictionary, "gold_up", ref target.gold_up, ref stringBuilder);
        ParseFloat(dictionary, "exp_up", ref target.exp_up, ref stringBuilder);
        ParseInt(dictionary, "touha_fever_now", ref target.touha_fever_now, ref stringBuilder);
        ParseInt(dictionary, "touha_fever", ref target.touha_fever, ref stringBuilder);
        ParseFloat(dictionary, "touha_fever_rate", ref target.touha_fever_rate, ref stringBuilder);
        ParseStructArray_SSvTouhaRewardList(dictionary, "touha_pt_reward", ref target.touha_pt_reward, ref stringBuilder);
        ParseInt(dictionary, "raid_unit_id", ref target.raid_unit_id, ref stringBuilder);
        ParseInt(dictionary, "raid_lv", ref target.raid_lv, ref stringBuilder);
        ParseInt(dictionary, "touha_ability_up_flg", ref target.touha_ability_up_flg, ref stringBuilder);
        ParseInt(dictionary, "raid_ability_up_flg", ref target.raid_ability_up_flg, ref stringBuilder);
        ParseInt(dictionary, "kourin_ability_up_flg", ref target.kourin_ability_up_flg, ref stringBuilder);
        ParseInt(dictionary, "gg_id", ref target.gg_id, ref stringBuilder);
        ParseStructArray_SSvQuestUnitOpen(dictionary, "quest_unit", ref target.quest_unit, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameQuestSpecialAbilityListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestSpecialAbilityListResponse(Dictionary<string, object> dictionary, GameQuestSpecialAbilityListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // list holds SSvSpecialAbility elements.
        ParseStructArray_SSvSpecialAbility(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameQuestUnitAlbumResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestUnitAlbumResponse(Dictionary<string, object> dictionary, GameQuestUnitAlbumResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // list holds SSvQuestUnitAlbum elements.
        ParseStructArray_SSvQuestUnitAlbum(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameQuestUnitListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestUnitListResponse(Dictionary<string, object> dictionary, GameQuestUnitListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // c1, c2 and c3 are ints, then d1, d2 and d3 are struct arrays.
        ParseInt(dictionary, "c1", ref target.c1, ref stringBuilder);
        ParseInt(dictionary, "c2", ref target.c2, ref stringBuilder);
        ParseInt(dictionary, "c3", ref target.c3, ref stringBuilder);
        // d1, d2 and d3 share the SSvDramaUnitBaseData reader. In GameUserCardDetailResponse, d1
        // to d3 are ints instead.
        ParseStructArray_SSvDramaUnitBaseData(dictionary, "d1", ref target.d1, ref stringBuilder);
        ParseStructArray_SSvDramaUnitBaseData(dictionary, "d2", ref target.d2, ref stringBuilder);
        ParseStructArray_SSvDramaUnitBaseData(dictionary, "d3", ref target.d3, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameQuestUnitResultResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestUnitResultResponse(Dictionary<string, object> dictionary, GameQuestUnitResultResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "before_gold", ref target.before_gold, ref stringBuilder);
        ParseInt(dictionary, "after_gold", ref target.after_gold, ref stringBuilder);
        // prize is read as SSvQuestUnitResultPrize after the two gold values.
        ParseStructArray_SSvQuestUnitResultPrize(dictionary, "prize", ref target.prize, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameQuestVsPlayResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestVsPlayResponse(Dictionary<string, object> dictionary, GameQuestVsPlayResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvArenaParty(dictionary, "party_own", ref target.party_own, ref stringBuilder);
        // help_unit is a single SSvUnit object between the arrays.
        ParseStruct_SSvUnit(dictionary, "help_unit", ref target.help_unit, ref stringBuilder);
        ParseStructArray_SSvArenaSeihaEnemyTeam(dictionary, "enemy_wave", ref target.enemy_wave, ref stringBuilder);
        ParseStructArray_SSvEnemyRank(dictionary, "rank_list", ref target.rank_list, ref stringBuilder);
        ParseStructArray_SSvDramaBaseData(dictionary, "drama", ref target.drama, ref stringBuilder);
        ParseInt(dictionary, "event_id", ref target.event_id, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameQuestVsResultResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameQuestVsResultResponse(Dictionary<string, object> dictionary, GameQuestVsResultResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // This reply has no touha_ keys, no offer and no touha or raid ability flags.
        // kourin_ability_up_flg is its only flag of that kind.
        ParseInt(dictionary, "exp", ref target.exp, ref stringBuilder);
        ParseInt(dictionary, "skill_exp", ref target.skill_exp, ref stringBuilder);
        ParseInt(dictionary, "card_exp", ref target.card_exp, ref stringBuilder);
        ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
        ParseInt(dictionary, "before_gold", ref target.before_gold, ref stringBuilder);
        ParseInt(dictionary, "after_gold", ref target.after_gold, ref stringBuilder);
        ParseInt(dictionary, "before_exp", ref target.before_exp, ref stringBuilder);
        ParseInt(dictionary, "after_exp", ref target.after_exp, ref stringBuilder);
        ParseIntArray(dictionary, "next_id_list", ref target.next_id_list, ref stringBuilder);
        ParseStructArray_SSvQuestResultCard(dictionary, "card", ref target.card, ref stringBuilder);
        ParseStructArray_SSvQuestResultPrize(dictionary, "drop", ref target.drop, ref stringBuilder);
        ParseStructArray_SSvQuestResultPrize(dictionary, "comp", ref target.comp, ref stringBuilder);
        ParseStructArray_SSvQuestResultPrize(dictionary, "clear", ref target.clear, ref stringBuilder);
        ParseStructArray_SSvQuestResultPrize(dictionary, "bonus", ref target.bonus, ref stringBuilder);
        ParseStruct_SSvQuestResultRank(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseIntArray(dictionary, "pb_cards", ref target.pb_cards, ref stringBuilder);
        ParseString(dictionary, "cname", ref target.cname, ref stringBuilder);
        ParseInt(dictionary, "ctype", ref target.ctype, ref stringBuilder);
        ParseFloat(dictionary, "gold_up", ref target.gold_up, ref stringBuilder);
        ParseFloat(dictionary, "exp_up", ref target.exp_up, ref stringBuilder);
        ParseInt(dictionary, "raid_unit_id", ref target.raid_unit_id, ref stringBuilder);
        ParseInt(dictionary, "raid_lv", ref target.raid_lv, ref stringBuilder);
        // kourin_ability_up_flg is read with ParseInt, as in the other result replies.
        ParseInt(dictionary, "kourin_ability_up_flg", ref target.kourin_ability_up_flg, ref stringBuilder);
        ParseInt(dictionary, "is_new_p", ref target.is_new_p, ref stringBuilder);
        ParseInt(dictionary, "gg_id", ref target.gg_id, ref stringBuilder);
        ParseStructArray_SSvQuestUnitOpen(dictionary, "quest_unit", ref target.quest_unit, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameRaidCallResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameRaidCallResponse(Dictionary<string, object> dictionary, GameRaidCallResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // There is nothing to read in the second step.
        yield return null;
        yield return null;
    }

    /// <summary>GameRaidEventResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameRaidEventResponse(Dictionary<string, object> dictionary, GameRaidEventResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // url_raid is the only string, followed by three ints.
        ParseString(dictionary, "url_raid", ref target.url_raid, ref stringBuilder);
        ParseInt(dictionary, "pickup_unit_id", ref target.pickup_unit_id, ref stringBuilder);
        ParseInt(dictionary, "raid_g_cnt", ref target.raid_g_cnt, ref stringBuilder);
        ParseInt(dictionary, "raid_chip_cnt", ref target.raid_chip_cnt, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameRaidLoseResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameRaidLoseResponse(Dictionary<string, object> dictionary, GameRaidLoseResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvRaidBossInfo(dictionary, "raid_list", ref target.raid_list, ref stringBuilder);
        // is_guild is a byte.
        ParseByte(dictionary, "is_guild", ref target.is_guild, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameRaidPlayResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameRaidPlayResponse(Dictionary<string, object> dictionary, GameRaidPlayResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "limit_time", ref target.limit_time, ref stringBuilder);
        ParseInt(dictionary, "event_id", ref target.event_id, ref stringBuilder);
        // core_rate is the only float.
        ParseFloat(dictionary, "core_rate", ref target.core_rate, ref stringBuilder);
        ParseStructArray_SSvEnemyWave(dictionary, "enemy_wave", ref target.enemy_wave, ref stringBuilder);
        ParseStructArray_SSvEnemyDrop(dictionary, "drop_list", ref target.drop_list, ref stringBuilder);
        // enemy_rate and player_rate share the single-object SSvRaidBattleParameter reader.
        ParseStruct_SSvRaidBattleParameter(dictionary, "enemy_rate", ref target.enemy_rate, ref stringBuilder);
        ParseStruct_SSvRaidBattleParameter(dictionary, "player_rate", ref target.player_rate, ref stringBuilder);
        ParseStructArray_SSvDramaBaseData(dictionary, "drama", ref target.drama, ref stringBuilder);
        ParseInt(dictionary, "help_count", ref target.help_count, ref stringBuilder);
        ParseByte(dictionary, "bgm_change", ref target.bgm_change, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameRaidRankingListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameRaidRankingListResponse(Dictionary<string, object> dictionary, GameRaidRankingListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseInt(dictionary, "ranking_cnt", ref target.ranking_cnt, ref stringBuilder);
        // list is read as SSvRaidRankingList elements.
        ParseStructArray_SSvRaidRankingList(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameRaidRankingRewardInfoResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameRaidRankingRewardInfoResponse(Dictionary<string, object> dictionary, GameRaidRankingRewardInfoResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // pt is an int here, while GameRaidRecordResponse reads pt as a single object.
        ParseInt(dictionary, "pt", ref target.pt, ref stringBuilder);
        ParseStructArray_SSvRaidRewardList(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameRaidRecordResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameRaidRecordResponse(Dictionary<string, object> dictionary, GameRaidRecordResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseLong(dictionary, "boss_id", ref target.boss_id, ref stringBuilder);
        ParseInt(dictionary, "raid_rank", ref target.raid_rank, ref stringBuilder);
        ParseStructArray_SSvRaidRewardList(dictionary, "reward", ref target.reward, ref stringBuilder);
        // coin and pt share the single-object SSvRaidRewardCommon reader.
        ParseStruct_SSvRaidRewardCommon(dictionary, "coin", ref target.coin, ref stringBuilder);
        ParseStruct_SSvRaidRewardCommon(dictionary, "pt", ref target.pt, ref stringBuilder);
        ParseStructArray_SSvRaidNotFriend(dictionary, "not_friend", ref target.not_friend, ref stringBuilder);
        ParseStruct_SSvRaidInfo(dictionary, "raid_info", ref target.raid_info, ref stringBuilder);
        // chain_boss_info is one SSvRaidBossInfo object, while raid_list keys elsewhere hold
        // arrays of that struct.
        ParseStruct_SSvRaidBossInfo(dictionary, "chain_boss_info", ref target.chain_boss_info, ref stringBuilder);
        ParseStructArray_SSvRaidRewardRare(dictionary, "reward_rare", ref target.reward_rare, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameRaidResultResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameRaidResultResponse(Dictionary<string, object> dictionary, GameRaidResultResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // next_id_list is an int array before the struct arrays.
        ParseIntArray(dictionary, "next_id_list", ref target.next_id_list, ref stringBuilder);
        ParseStructArray_SSvQuestResultPrize(dictionary, "drop", ref target.drop, ref stringBuilder);
        ParseStructArray_SSvRaidBossInfo(dictionary, "raid_list", ref target.raid_list, ref stringBuilder);
        ParseStructArray_SSvCpProductDataOffer(dictionary, "offer", ref target.offer, ref stringBuilder);
        ParseInt(dictionary, "gg_id", ref target.gg_id, ref stringBuilder);
        ParseInt(dictionary, "raid_unit_id", ref target.raid_unit_id, ref stringBuilder);
        ParseInt(dictionary, "raid_lv", ref target.raid_lv, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameRegistAccountResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameRegistAccountResponse(Dictionary<string, object> dictionary, GameRegistAccountResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // account_id is a string, as in the debug account reply.
        ParseString(dictionary, "account_id", ref target.account_id, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameRingChangeExecResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameRingChangeExecResponse(Dictionary<string, object> dictionary, GameRingChangeExecResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvGetCard(dictionary, "get_cards", ref target.get_cards, ref stringBuilder);
        ParseStructArray_SSvPresentCard(dictionary, "pb_cards", ref target.pb_cards, ref stringBuilder);
        // list is a single SSvRingList object here, while GameRingResponse reads list as an array
        // of the same struct.
        ParseStruct_SSvRingList(dictionary, "list", ref target.list, ref stringBuilder);
        ParseInt(dictionary, "gg_id", ref target.gg_id, ref stringBuilder);
        ParseStructArray_SSvCpProductDataOffer(dictionary, "offer", ref target.offer, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameRingResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameRingResponse(Dictionary<string, object> dictionary, GameRingResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseLong(dictionary, "now", ref target.now, ref stringBuilder);
        ParseStructArray_SSvRingList(dictionary, "list", ref target.list, ref stringBuilder);
        // There are five chip counts, then five is_new flags in the same prefix order, schip,
        // echip, rchip, kchip and spchip, all read as ints.
        ParseInt(dictionary, "schip_num", ref target.schip_num, ref stringBuilder);
        ParseInt(dictionary, "echip_num", ref target.echip_num, ref stringBuilder);
        ParseInt(dictionary, "rchip_num", ref target.rchip_num, ref stringBuilder);
        ParseInt(dictionary, "kchip_num", ref target.kchip_num, ref stringBuilder);
        ParseInt(dictionary, "spchip_num", ref target.spchip_num, ref stringBuilder);
        ParseInt(dictionary, "schip_is_new", ref target.schip_is_new, ref stringBuilder);
        ParseInt(dictionary, "echip_is_new", ref target.echip_is_new, ref stringBuilder);
        ParseInt(dictionary, "rchip_is_new", ref target.rchip_is_new, ref stringBuilder);
        ParseInt(dictionary, "kchip_is_new", ref target.kchip_is_new, ref stringBuilder);
        ParseInt(dictionary, "spchip_is_new", ref target.spchip_is_new, ref stringBuilder);
        ParseInt(dictionary, "csc_fg", ref target.csc_fg, ref stringBuilder);
        // sp_fg is a byte, while csc_fg before it is an int.
        ParseByte(dictionary, "sp_fg", ref target.sp_fg, ref stringBuilder);
        ParseStructArray_SSvCampaignList(dictionary, "c_list", ref target.c_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameSellArenaPartsResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameSellArenaPartsResponse(Dictionary<string, object> dictionary, GameSellArenaPartsResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // get_gold, before_gold and after_gold are the same three int keys as in
        // GameSellPilotChipResponse.
        ParseInt(dictionary, "get_gold", ref target.get_gold, ref stringBuilder);
        ParseInt(dictionary, "before_gold", ref target.before_gold, ref stringBuilder);
        ParseInt(dictionary, "after_gold", ref target.after_gold, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameSellCardResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameSellCardResponse(Dictionary<string, object> dictionary, GameSellCardResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // There are five ints: get_ring, get_gold, get_ss, then before_gold and after_gold.
        ParseInt(dictionary, "get_ring", ref target.get_ring, ref stringBuilder);
        ParseInt(dictionary, "get_gold", ref target.get_gold, ref stringBuilder);
        ParseInt(dictionary, "get_ss", ref target.get_ss, ref stringBuilder);
        ParseInt(dictionary, "before_gold", ref target.before_gold, ref stringBuilder);
        ParseInt(dictionary, "after_gold", ref target.after_gold, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameSellPartsResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameSellPartsResponse(Dictionary<string, object> dictionary, GameSellPartsResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // This reply has the same keys as the card sell reply except get_ss.
        ParseInt(dictionary, "get_ring", ref target.get_ring, ref stringBuilder);
        ParseInt(dictionary, "get_gold", ref target.get_gold, ref stringBuilder);
        ParseInt(dictionary, "before_gold", ref target.before_gold, ref stringBuilder);
        ParseInt(dictionary, "after_gold", ref target.after_gold, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameSellPilotChipResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameSellPilotChipResponse(Dictionary<string, object> dictionary, GameSellPilotChipResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // These are three gold ints, like the arena parts sell reply.
        ParseInt(dictionary, "get_gold", ref target.get_gold, ref stringBuilder);
        ParseInt(dictionary, "before_gold", ref target.before_gold, ref stringBuilder);
        ParseInt(dictionary, "after_gold", ref target.after_gold, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameShopPurchaseResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameShopPurchaseResponse(Dictionary<string, object> dictionary, GameShopPurchaseResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // cp_buy and cp_free are ints.
        ParseInt(dictionary, "cp_buy", ref target.cp_buy, ref stringBuilder);
        ParseInt(dictionary, "cp_free", ref target.cp_free, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameShopSelectResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameShopSelectResponse(Dictionary<string, object> dictionary, GameShopSelectResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // list is read as SSvShopList elements, then three ints.
        ParseStructArray_SSvShopList(dictionary, "list", ref target.list, ref stringBuilder);
        ParseInt(dictionary, "cs_cnt", ref target.cs_cnt, ref stringBuilder);
        ParseInt(dictionary, "cp", ref target.cp, ref stringBuilder);
        ParseInt(dictionary, "cp_buy", ref target.cp_buy, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameTicketAwakeUnitChangeExecResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameTicketAwakeUnitChangeExecResponse(Dictionary<string, object> dictionary, GameTicketAwakeUnitChangeExecResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // get_card and pb_card are single objects, followed by the offer array.
        ParseStruct_SSvGetCard(dictionary, "get_card", ref target.get_card, ref stringBuilder);
        ParseStruct_SSvPresentCard(dictionary, "pb_card", ref target.pb_card, ref stringBuilder);
        ParseStructArray_SSvCpProductDataOffer(dictionary, "offer", ref target.offer, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameTicketAwakeUnitLineupResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameTicketAwakeUnitLineupResponse(Dictionary<string, object> dictionary, GameTicketAwakeUnitLineupResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseLong(dictionary, "now", ref target.now, ref stringBuilder);
        // card_list uses the SSvTicketUnitList reader.
        ParseStructArray_SSvTicketUnitList(dictionary, "card_list", ref target.card_list, ref stringBuilder);
        ParseInt(dictionary, "ticket_num", ref target.ticket_num, ref stringBuilder);
        ParseInt(dictionary, "is_new", ref target.is_new, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameTouhaEventResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameTouhaEventResponse(Dictionary<string, object> dictionary, GameTouhaEventResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // url_touha is a string, then three ints. This mirrors GameRaidEventResponse key for key
        // under a different prefix.
        ParseString(dictionary, "url_touha", ref target.url_touha, ref stringBuilder);
        ParseInt(dictionary, "pickup_unit_id", ref target.pickup_unit_id, ref stringBuilder);
        ParseInt(dictionary, "touha_g_cnt", ref target.touha_g_cnt, ref stringBuilder);
        ParseInt(dictionary, "touha_chip_cnt", ref target.touha_chip_cnt, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameTouhaRankingListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameTouhaRankingListResponse(Dictionary<string, object> dictionary, GameTouhaRankingListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // rank and ranking_cnt are ints, read before the list.
        ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
        ParseInt(dictionary, "ranking_cnt", ref target.ranking_cnt, ref stringBuilder);
        ParseStructArray_SSvTouhaRankingList(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameTouhaRankingRewardInfoResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameTouhaRankingRewardInfoResponse(Dictionary<string, object> dictionary, GameTouhaRankingRewardInfoResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // pt is an int, followed by the touha reward list.
        ParseInt(dictionary, "pt", ref target.pt, ref stringBuilder);
        ParseStructArray_SSvTouhaRewardList(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameTraderExecForArenaPartsResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameTraderExecForArenaPartsResponse(Dictionary<string, object> dictionary, GameTraderExecForArenaPartsResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // id, ma, mb, mc and md are five ints. GameTraderExecForPartsResponse has the same keys.
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "ma", ref target.ma, ref stringBuilder);
        ParseInt(dictionary, "mb", ref target.mb, ref stringBuilder);
        ParseInt(dictionary, "mc", ref target.mc, ref stringBuilder);
        ParseInt(dictionary, "md", ref target.md, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameTraderExecForPartsResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameTraderExecForPartsResponse(Dictionary<string, object> dictionary, GameTraderExecForPartsResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // These are the same five int keys and order as the arena parts trader exec reply.
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "ma", ref target.ma, ref stringBuilder);
        ParseInt(dictionary, "mb", ref target.mb, ref stringBuilder);
        ParseInt(dictionary, "mc", ref target.mc, ref stringBuilder);
        ParseInt(dictionary, "md", ref target.md, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameTraderExecForShipResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameTraderExecForShipResponse(Dictionary<string, object> dictionary, GameTraderExecForShipResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // id and lv, then the ma to md ints and the matching next_ ints.
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "lv", ref target.lv, ref stringBuilder);
        ParseInt(dictionary, "ma", ref target.ma, ref stringBuilder);
        ParseInt(dictionary, "mb", ref target.mb, ref stringBuilder);
        ParseInt(dictionary, "mc", ref target.mc, ref stringBuilder);
        ParseInt(dictionary, "md", ref target.md, ref stringBuilder);
        ParseInt(dictionary, "next_ma", ref target.next_ma, ref stringBuilder);
        ParseInt(dictionary, "next_mb", ref target.next_mb, ref stringBuilder);
        ParseInt(dictionary, "next_mc", ref target.next_mc, ref stringBuilder);
        ParseInt(dictionary, "next_md", ref target.next_md, ref stringBuilder);
        // cap is a single SSvCaptain object, read last.
        ParseStruct_SSvCaptain(dictionary, "cap", ref target.cap, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameTraderForArenaPartsResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameTraderForArenaPartsResponse(Dictionary<string, object> dictionary, GameTraderForArenaPartsResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "ma", ref target.ma, ref stringBuilder);
        ParseInt(dictionary, "mb", ref target.mb, ref stringBuilder);
        ParseInt(dictionary, "mc", ref target.mc, ref stringBuilder);
        ParseInt(dictionary, "md", ref target.md, ref stringBuilder);
        ParseStructArray_SSvTraderArenaParts(dictionary, "parts", ref target.parts, ref stringBuilder);
        // r_time is a long, and list_cp an int after it.
        ParseLong(dictionary, "r_time", ref target.r_time, ref stringBuilder);
        ParseInt(dictionary, "list_cp", ref target.list_cp, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameTraderForPartsResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameTraderForPartsResponse(Dictionary<string, object> dictionary, GameTraderForPartsResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "ma", ref target.ma, ref stringBuilder);
        ParseInt(dictionary, "mb", ref target.mb, ref stringBuilder);
        ParseInt(dictionary, "mc", ref target.mc, ref stringBuilder);
        ParseInt(dictionary, "md", ref target.md, ref stringBuilder);
        // parts is read as SSvTraderParts elements, not the arena parts reader.
        ParseStructArray_SSvTraderParts(dictionary, "parts", ref target.parts, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameTraderForShipResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameTraderForShipResponse(Dictionary<string, object> dictionary, GameTraderForShipResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "ma", ref target.ma, ref stringBuilder);
        ParseInt(dictionary, "mb", ref target.mb, ref stringBuilder);
        ParseInt(dictionary, "mc", ref target.mc, ref stringBuilder);
        ParseInt(dictionary, "md", ref target.md, ref stringBuilder);
        // ships is read as SSvTraderShip elements after the four shared int keys.
        ParseStructArray_SSvTraderShip(dictionary, "ships", ref target.ships, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameTransitionLogResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameTransitionLogResponse(Dictionary<string, object> dictionary, GameTransitionLogResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // There are no keys beyond the common part.
        yield return null;
        yield return null;
    }

    /// <summary>GameTutorialResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameTutorialResponse(Dictionary<string, object> dictionary, GameTutorialResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "step", ref target.step, ref stringBuilder);
        // offer_ids is a long array after the int step.
        ParseLongArray(dictionary, "offer_ids", ref target.offer_ids, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameTutorialSkipResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameTutorialSkipResponse(Dictionary<string, object> dictionary, GameTutorialSkipResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // step is the only field.
        ParseInt(dictionary, "step", ref target.step, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUnitMainResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUnitMainResponse(Dictionary<string, object> dictionary, GameUnitMainResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // b_uniq_id and s_uniq_id are longs. GameUnitSetMainResponse reads the same pair.
        ParseLong(dictionary, "b_uniq_id", ref target.b_uniq_id, ref stringBuilder);
        ParseLong(dictionary, "s_uniq_id", ref target.s_uniq_id, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUnitPartyRemoveResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUnitPartyRemoveResponse(Dictionary<string, object> dictionary, GameUnitPartyRemoveResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // remove_sup_list is a long array.
        ParseLongArray(dictionary, "remove_sup_list", ref target.remove_sup_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUnitPartySetResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUnitPartySetResponse(Dictionary<string, object> dictionary, GameUnitPartySetResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // Only the common part is written.
        yield return null;
        yield return null;
    }

    /// <summary>GameUnitPartyVsSetResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUnitPartyVsSetResponse(Dictionary<string, object> dictionary, GameUnitPartyVsSetResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // The second step has no work.
        yield return null;
        yield return null;
    }

    /// <summary>GameUnitRemodelBonusChooseResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUnitRemodelBonusChooseResponse(Dictionary<string, object> dictionary, GameUnitRemodelBonusChooseResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // There is nothing to read after this yield.
        yield return null;
        yield return null;
    }

    /// <summary>GameUnitRemodelBonusResetResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUnitRemodelBonusResetResponse(Dictionary<string, object> dictionary, GameUnitRemodelBonusResetResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // bonus is an int array.
        ParseIntArray(dictionary, "bonus", ref target.bonus, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUnitRemodelExecResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUnitRemodelExecResponse(Dictionary<string, object> dictionary, GameUnitRemodelExecResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // flg is an int and bonus an int array. GameUserCardDetailRemodelResponse reads these two
        // and adds a reset cost.
        ParseInt(dictionary, "flg", ref target.flg, ref stringBuilder);
        ParseIntArray(dictionary, "bonus", ref target.bonus, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUnitSetArenaPartsExecResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUnitSetArenaPartsExecResponse(Dictionary<string, object> dictionary, GameUnitSetArenaPartsExecResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
        // unit is a single SSvUnit object after the int gold.
        ParseStruct_SSvUnit(dictionary, "unit", ref target.unit, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUnitSetArenaPartsSelectResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUnitSetArenaPartsSelectResponse(Dictionary<string, object> dictionary, GameUnitSetArenaPartsSelectResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // v_hp to v_agi are ints.
        ParseInt(dictionary, "v_hp", ref target.v_hp, ref stringBuilder);
        ParseInt(dictionary, "v_atk", ref target.v_atk, ref stringBuilder);
        ParseInt(dictionary, "v_def", ref target.v_def, ref stringBuilder);
        ParseInt(dictionary, "v_agi", ref target.v_agi, ref stringBuilder);
        // v_crt to v_guard are seven floats.
        ParseFloat(dictionary, "v_crt", ref target.v_crt, ref stringBuilder);
        ParseFloat(dictionary, "v_crt_dmg", ref target.v_crt_dmg, ref stringBuilder);
        ParseFloat(dictionary, "v_anm", ref target.v_anm, ref stringBuilder);
        ParseFloat(dictionary, "v_anm_rst", ref target.v_anm_rst, ref stringBuilder);
        ParseFloat(dictionary, "v_hit", ref target.v_hit, ref stringBuilder);
        ParseFloat(dictionary, "v_avoid", ref target.v_avoid, ref stringBuilder);
        ParseFloat(dictionary, "v_guard", ref target.v_guard, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUnitSetMainResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUnitSetMainResponse(Dictionary<string, object> dictionary, GameUnitSetMainResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // These are the same two long keys as in GameUnitMainResponse.
        ParseLong(dictionary, "b_uniq_id", ref target.b_uniq_id, ref stringBuilder);
        ParseLong(dictionary, "s_uniq_id", ref target.s_uniq_id, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUnitSetPartsExecResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUnitSetPartsExecResponse(Dictionary<string, object> dictionary, GameUnitSetPartsExecResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // No reply-specific fields.
        yield return null;
        yield return null;
    }

    /// <summary>GameUnitSetPartsListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUnitSetPartsListResponse(Dictionary<string, object> dictionary, GameUnitSetPartsListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // list uses the SSvInventoryParts reader.
        ParseStructArray_SSvInventoryParts(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUnitSetPilotChipExecResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUnitSetPilotChipExecResponse(Dictionary<string, object> dictionary, GameUnitSetPilotChipExecResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // gold is the only field.
        ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUnitSetPilotChipListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUnitSetPilotChipListResponse(Dictionary<string, object> dictionary, GameUnitSetPilotChipListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // list is read with the SSvInventoryPilotChip array reader.
        ParseStructArray_SSvInventoryPilotChip(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUnitSetSkillFinisherResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUnitSetSkillFinisherResponse(Dictionary<string, object> dictionary, GameUnitSetSkillFinisherResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // Nothing follows the common part.
        yield return null;
        yield return null;
    }

    /// <summary>GameUnitSetSkillMindResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUnitSetSkillMindResponse(Dictionary<string, object> dictionary, GameUnitSetSkillMindResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // This reply has no fields of its own.
        yield return null;
        yield return null;
    }

    /// <summary>GameUnitTopResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUnitTopResponse(Dictionary<string, object> dictionary, GameUnitTopResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // c_list is read as SSvCampaignList, then three int flags.
        ParseStructArray_SSvCampaignList(dictionary, "c_list", ref target.c_list, ref stringBuilder);
        ParseInt(dictionary, "rc_fg", ref target.rc_fg, ref stringBuilder);
        ParseInt(dictionary, "tac_fg", ref target.tac_fg, ref stringBuilder);
        ParseInt(dictionary, "album_fg", ref target.album_fg, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserCardAlbumResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserCardAlbumResponse(Dictionary<string, object> dictionary, GameUserCardAlbumResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // card_ids is an int array, and rewards a struct array.
        ParseIntArray(dictionary, "card_ids", ref target.card_ids, ref stringBuilder);
        ParseStructArray_SSvAlbumReward(dictionary, "rewards", ref target.rewards, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserCardDetailPartyInfoResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserCardDetailPartyInfoResponse(Dictionary<string, object> dictionary, GameUserCardDetailPartyInfoResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // There are six int arrays, all read with ParseIntArray.
        ParseIntArray(dictionary, "normal", ref target.normal, ref stringBuilder);
        ParseIntArray(dictionary, "vs", ref target.vs, ref stringBuilder);
        ParseIntArray(dictionary, "arena_atk", ref target.arena_atk, ref stringBuilder);
        ParseIntArray(dictionary, "arena_def", ref target.arena_def, ref stringBuilder);
        ParseIntArray(dictionary, "multi", ref target.multi, ref stringBuilder);
        ParseIntArray(dictionary, "guild_def", ref target.guild_def, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserCardDetailRemodelResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserCardDetailRemodelResponse(Dictionary<string, object> dictionary, GameUserCardDetailRemodelResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "flg", ref target.flg, ref stringBuilder);
        ParseIntArray(dictionary, "bonus", ref target.bonus, ref stringBuilder);
        // bonus_reset_cost is an int after the flag and the bonus array.
        ParseInt(dictionary, "bonus_reset_cost", ref target.bonus_reset_cost, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserCardDetailResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserCardDetailResponse(Dictionary<string, object> dictionary, GameUserCardDetailResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
        ParseInt(dictionary, "maxlv", ref target.maxlv, ref stringBuilder);
        // unit, cap, sup, rein and chip are single objects, each read with its own ParseStruct_
        // reader.
        ParseStruct_SSvUnit(dictionary, "unit", ref target.unit, ref stringBuilder);
        ParseInt(dictionary, "ssr_flg", ref target.ssr_flg, ref stringBuilder);
        ParseStruct_SSvCaptain(dictionary, "cap", ref target.cap, ref stringBuilder);
        ParseStruct_SSvSupport(dictionary, "sup", ref target.sup, ref stringBuilder);
        ParseStruct_SSvReinforceCard(dictionary, "rein", ref target.rein, ref stringBuilder);
        ParseStruct_SSvInventoryPilotChip(dictionary, "chip", ref target.chip, ref stringBuilder);
        // c1 to c3 and d1 to d3 are all ints here.
        ParseInt(dictionary, "c1", ref target.c1, ref stringBuilder);
        ParseInt(dictionary, "c2", ref target.c2, ref stringBuilder);
        ParseInt(dictionary, "c3", ref target.c3, ref stringBuilder);
        ParseInt(dictionary, "d1", ref target.d1, ref stringBuilder);
        ParseInt(dictionary, "d2", ref target.d2, ref stringBuilder);
        ParseInt(dictionary, "d3", ref target.d3, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserCardListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserCardListResponse(Dictionary<string, object> dictionary, GameUserCardListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // list holds SSvCard elements.
        ParseStructArray_SSvCard(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserCardLockResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserCardLockResponse(Dictionary<string, object> dictionary, GameUserCardLockResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // uniq_id is a long and is_lock an int. GameUserPilotChipLockResponse reads the same two
        // keys.
        ParseLong(dictionary, "uniq_id", ref target.uniq_id, ref stringBuilder);
        ParseInt(dictionary, "is_lock", ref target.is_lock, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserConsumeApResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserConsumeApResponse(Dictionary<string, object> dictionary, GameUserConsumeApResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // Only the common part is parsed.
        yield return null;
        yield return null;
    }

    /// <summary>GameUserConsumeBpResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserConsumeBpResponse(Dictionary<string, object> dictionary, GameUserConsumeBpResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // There are no reply-specific keys.
        yield return null;
        yield return null;
    }

    /// <summary>GameUserConsumeEpResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserConsumeEpResponse(Dictionary<string, object> dictionary, GameUserConsumeEpResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // The second step has nothing to do.
        yield return null;
        yield return null;
    }

    /// <summary>GameUserConsumeMpResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserConsumeMpResponse(Dictionary<string, object> dictionary, GameUserConsumeMpResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // Nothing is read after this yield.
        yield return null;
        yield return null;
    }

    /// <summary>GameUserContinueResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserContinueResponse(Dictionary<string, object> dictionary, GameUserContinueResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // cnt is the only field.
        ParseInt(dictionary, "cnt", ref target.cnt, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserCpOrderResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserCpOrderResponse(Dictionary<string, object> dictionary, GameUserCpOrderResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // order is read as SSvCpOrder elements.
        ParseStructArray_SSvCpOrder(dictionary, "order", ref target.order, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserGekitaiCardListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserGekitaiCardListResponse(Dictionary<string, object> dictionary, GameUserGekitaiCardListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // list is read as SSvGekitaiCard elements.
        ParseStructArray_SSvGekitaiCard(dictionary, "list", ref target.list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserHelpRaidCallEveryoneResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserHelpRaidCallEveryoneResponse(Dictionary<string, object> dictionary, GameUserHelpRaidCallEveryoneResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseLong(dictionary, "server_tm", ref target.server_tm, ref stringBuilder);
        // friend_list and helper_list share the SSvFriendList reader.
        ParseStructArray_SSvFriendList(dictionary, "friend_list", ref target.friend_list, ref stringBuilder);
        ParseStructArray_SSvFriendList(dictionary, "helper_list", ref target.helper_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserHelpRaidCallFriendResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserHelpRaidCallFriendResponse(Dictionary<string, object> dictionary, GameUserHelpRaidCallFriendResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseLong(dictionary, "server_tm", ref target.server_tm, ref stringBuilder);
        // friend_list alone, after server_tm.
        ParseStructArray_SSvFriendList(dictionary, "friend_list", ref target.friend_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserHelpRaidCallMemberResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserHelpRaidCallMemberResponse(Dictionary<string, object> dictionary, GameUserHelpRaidCallMemberResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseLong(dictionary, "server_tm", ref target.server_tm, ref stringBuilder);
        // helper_list alone, after server_tm.
        ParseStructArray_SSvFriendList(dictionary, "helper_list", ref target.helper_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserHelpResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserHelpResponse(Dictionary<string, object> dictionary, GameUserHelpResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseLong(dictionary, "server_tm", ref target.server_tm, ref stringBuilder);
        // member_list, friend_list and helper_list all use one reader.
        ParseStructArray_SSvFriendList(dictionary, "member_list", ref target.member_list, ref stringBuilder);
        ParseStructArray_SSvFriendList(dictionary, "friend_list", ref target.friend_list, ref stringBuilder);
        ParseStructArray_SSvFriendList(dictionary, "helper_list", ref target.helper_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserMissionAllGetPrizeResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserMissionAllGetPrizeResponse(Dictionary<string, object> dictionary, GameUserMissionAllGetPrizeResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // err and e_err are ints, then three int arrays.
        ParseInt(dictionary, "err", ref target.err, ref stringBuilder);
        ParseInt(dictionary, "e_err", ref target.e_err, ref stringBuilder);
        ParseIntArray(dictionary, "id", ref target.id, ref stringBuilder);
        ParseIntArray(dictionary, "pid", ref target.pid, ref stringBuilder);
        ParseIntArray(dictionary, "psid", ref target.psid, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserMissionGetPrizeResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserMissionGetPrizeResponse(Dictionary<string, object> dictionary, GameUserMissionGetPrizeResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "err", ref target.err, ref stringBuilder);
        ParseInt(dictionary, "e_err", ref target.e_err, ref stringBuilder);
        // This reply adds p_err and gg_id to the keys of the all-prizes reply, and pp as a premium
        // list.
        ParseInt(dictionary, "p_err", ref target.p_err, ref stringBuilder);
        ParseIntArray(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "gg_id", ref target.gg_id, ref stringBuilder);
        ParseIntArray(dictionary, "pid", ref target.pid, ref stringBuilder);
        ParseIntArray(dictionary, "psid", ref target.psid, ref stringBuilder);
        ParseStructArray_SSvPremiumList(dictionary, "pp", ref target.pp, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserMissionListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserMissionListResponse(Dictionary<string, object> dictionary, GameUserMissionListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvMissionList(dictionary, "list", ref target.list, ref stringBuilder);
        // rtime, edate, pdate and prtime are longs, while the three _b_num counts and limit are
        // ints.
        ParseLong(dictionary, "rtime", ref target.rtime, ref stringBuilder);
        ParseLong(dictionary, "edate", ref target.edate, ref stringBuilder);
        ParseLong(dictionary, "pdate", ref target.pdate, ref stringBuilder);
        ParseInt(dictionary, "d_b_num", ref target.d_b_num, ref stringBuilder);
        ParseInt(dictionary, "n_b_num", ref target.n_b_num, ref stringBuilder);
        ParseInt(dictionary, "e_b_num", ref target.e_b_num, ref stringBuilder);
        ParseLong(dictionary, "prtime", ref target.prtime, ref stringBuilder);
        ParseInt(dictionary, "limit", ref target.limit, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserMissionVariousResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserMissionVariousResponse(Dictionary<string, object> dictionary, GameUserMissionVariousResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // There are no keys of its own.
        yield return null;
        yield return null;
    }

    /// <summary>GameUserPartyListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserPartyListResponse(Dictionary<string, object> dictionary, GameUserPartyListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvUnitParty(dictionary, "party", ref target.party, ref stringBuilder);
        // main_pt, disp_party_no and cost are ints, and end_time is a long.
        ParseInt(dictionary, "main_pt", ref target.main_pt, ref stringBuilder);
        ParseInt(dictionary, "disp_party_no", ref target.disp_party_no, ref stringBuilder);
        ParseInt(dictionary, "cost", ref target.cost, ref stringBuilder);
        ParseLong(dictionary, "end_time", ref target.end_time, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserPartyVsListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserPartyVsListResponse(Dictionary<string, object> dictionary, GameUserPartyVsListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseStructArray_SSvArenaParty(dictionary, "party_own", ref target.party_own, ref stringBuilder);
        ParseStructArray_SSvArenaSeihaEnemyTeam(dictionary, "enemy_wave", ref target.enemy_wave, ref stringBuilder);
        // main_pt and disp_party_no are read after the two arrays, as in the party list reply.
        ParseInt(dictionary, "main_pt", ref target.main_pt, ref stringBuilder);
        ParseInt(dictionary, "disp_party_no", ref target.disp_party_no, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserPilotChipLockResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserPilotChipLockResponse(Dictionary<string, object> dictionary, GameUserPilotChipLockResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // uniq_id is a long here, the same as in the card lock reply.
        ParseLong(dictionary, "uniq_id", ref target.uniq_id, ref stringBuilder);
        ParseInt(dictionary, "is_lock", ref target.is_lock, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserProfileResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserProfileResponse(Dictionary<string, object> dictionary, GameUserProfileResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // i_bid and i_type are ints, and comment is a string.
        ParseInt(dictionary, "i_bid", ref target.i_bid, ref stringBuilder);
        ParseInt(dictionary, "i_type", ref target.i_type, ref stringBuilder);
        ParseString(dictionary, "comment", ref target.comment, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserProfileUpdateResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserProfileUpdateResponse(Dictionary<string, object> dictionary, GameUserProfileUpdateResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        // Only the common part applies.
        yield return null;
        yield return null;
    }

    /// <summary>GameUserRecoverApResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserRecoverApResponse(Dictionary<string, object> dictionary, GameUserRecoverApResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "cnt", ref target.cnt, ref stringBuilder);
        // stamina is a single SSvUserStamina object, followed by cp_buy and cp_free.
        ParseStruct_SSvUserStamina(dictionary, "stamina", ref target.stamina, ref stringBuilder);
        ParseInt(dictionary, "cp_buy", ref target.cp_buy, ref stringBuilder);
        ParseInt(dictionary, "cp_free", ref target.cp_free, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserRecoverBpResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserRecoverBpResponse(Dictionary<string, object> dictionary, GameUserRecoverBpResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "cnt", ref target.cnt, ref stringBuilder);
        // cnt, then the stamina object.
        ParseStruct_SSvUserStamina(dictionary, "stamina", ref target.stamina, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserRecoverEpResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserRecoverEpResponse(Dictionary<string, object> dictionary, GameUserRecoverEpResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "cnt", ref target.cnt, ref stringBuilder);
        // These are the same two keys and helpers as the BP recover reply.
        ParseStruct_SSvUserStamina(dictionary, "stamina", ref target.stamina, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserRecoverMpResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserRecoverMpResponse(Dictionary<string, object> dictionary, GameUserRecoverMpResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "cnt", ref target.cnt, ref stringBuilder);
        ParseStruct_SSvUserStamina(dictionary, "stamina", ref target.stamina, ref stringBuilder);
        // server_tm is an extra long after the stamina object.
        ParseLong(dictionary, "server_tm", ref target.server_tm, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserRenameResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserRenameResponse(Dictionary<string, object> dictionary, GameUserRenameResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // name is the only field, a string.
        ParseString(dictionary, "name", ref target.name, ref stringBuilder);
        yield return null;
    }

    /// <summary>GameUserStaminaResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_GameUserStaminaResponse(Dictionary<string, object> dictionary, GameUserStaminaResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // stamina is the only field.
        ParseStruct_SSvUserStamina(dictionary, "stamina", ref target.stamina, ref stringBuilder);
        yield return null;
    }

    /// <summary>IapAppleCompleteIapPurchaseAppleResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_IapAppleCompleteIapPurchaseAppleResponse(Dictionary<string, object> dictionary, IapAppleCompleteIapPurchaseAppleResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // cp, cp_destination and stat are ints, and msg is a string. The Google complete reply has
        // the same keys.
        ParseInt(dictionary, "cp", ref target.cp, ref stringBuilder);
        ParseInt(dictionary, "cp_destination", ref target.cp_destination, ref stringBuilder);
        ParseString(dictionary, "msg", ref target.msg, ref stringBuilder);
        ParseInt(dictionary, "stat", ref target.stat, ref stringBuilder);
        yield return null;
    }

    /// <summary>IapAppleStartIapPurchaseAppleResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_IapAppleStartIapPurchaseAppleResponse(Dictionary<string, object> dictionary, IapAppleStartIapPurchaseAppleResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // need_parental_confirm is an int, then item_id and uniq_id are strings. uniq_id is a
        // string here but a long in the lock replies.
        ParseInt(dictionary, "need_parental_confirm", ref target.need_parental_confirm, ref stringBuilder);
        ParseString(dictionary, "item_id", ref target.item_id, ref stringBuilder);
        ParseString(dictionary, "uniq_id", ref target.uniq_id, ref stringBuilder);
        yield return null;
    }

    /// <summary>IapConfirmIapUnderAgeResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_IapConfirmIapUnderAgeResponse(Dictionary<string, object> dictionary, IapConfirmIapUnderAgeResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // item_id and uniq_id are both strings.
        ParseString(dictionary, "item_id", ref target.item_id, ref stringBuilder);
        ParseString(dictionary, "uniq_id", ref target.uniq_id, ref stringBuilder);
        yield return null;
    }

    /// <summary>IapCpBuyCheckResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_IapCpBuyCheckResponse(Dictionary<string, object> dictionary, IapCpBuyCheckResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        ParseInt(dictionary, "is_cp_buy", ref target.is_cp_buy, ref stringBuilder);
        // message is a string after the int is_cp_buy.
        ParseString(dictionary, "message", ref target.message, ref stringBuilder);
        yield return null;
    }

    /// <summary>IapCpProductListResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_IapCpProductListResponse(Dictionary<string, object> dictionary, IapCpProductListResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // product_list holds SSvCpProductData elements, not the offer variant used elsewhere.
        ParseStructArray_SSvCpProductData(dictionary, "product_list", ref target.product_list, ref stringBuilder);
        yield return null;
    }

    /// <summary>IapGoogleCompleteIapPurchaseGoogleResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_IapGoogleCompleteIapPurchaseGoogleResponse(Dictionary<string, object> dictionary, IapGoogleCompleteIapPurchaseGoogleResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // This reply has the same four keys and helpers as the Apple complete reply.
        ParseInt(dictionary, "cp", ref target.cp, ref stringBuilder);
        ParseInt(dictionary, "cp_destination", ref target.cp_destination, ref stringBuilder);
        ParseString(dictionary, "msg", ref target.msg, ref stringBuilder);
        ParseInt(dictionary, "stat", ref target.stat, ref stringBuilder);
        yield return null;
    }

    /// <summary>IapGoogleStartIapPurchaseGoogleResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_IapGoogleStartIapPurchaseGoogleResponse(Dictionary<string, object> dictionary, IapGoogleStartIapPurchaseGoogleResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // This reply has the same three keys and helpers as the Apple start reply.
        ParseInt(dictionary, "need_parental_confirm", ref target.need_parental_confirm, ref stringBuilder);
        ParseString(dictionary, "item_id", ref target.item_id, ref stringBuilder);
        ParseString(dictionary, "uniq_id", ref target.uniq_id, ref stringBuilder);
        yield return null;
    }

    /// <summary>IapUserAgeChangeExecResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_IapUserAgeChangeExecResponse(Dictionary<string, object> dictionary, IapUserAgeChangeExecResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // limit is the only field.
        ParseInt(dictionary, "limit", ref target.limit, ref stringBuilder);
        yield return null;
    }

    /// <summary>SnsSNSAuthCallbackResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_SnsSNSAuthCallbackResponse(Dictionary<string, object> dictionary, SnsSNSAuthCallbackResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // succes_flg is an int. The check reply reads the same key.
        ParseInt(dictionary, "succes_flg", ref target.succes_flg, ref stringBuilder);
        yield return null;
    }

    /// <summary>SnsSNSAuthCheckResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_SnsSNSAuthCheckResponse(Dictionary<string, object> dictionary, SnsSNSAuthCheckResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // This reply has the same single key and helper as the callback reply.
        ParseInt(dictionary, "succes_flg", ref target.succes_flg, ref stringBuilder);
        yield return null;
    }

    /// <summary>SnsSNSAuthResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_SnsSNSAuthResponse(Dictionary<string, object> dictionary, SnsSNSAuthResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // auth_url is a string.
        ParseString(dictionary, "auth_url", ref target.auth_url, ref stringBuilder);
        yield return null;
    }

    /// <summary>SnsSNSPostCheckResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_SnsSNSPostCheckResponse(Dictionary<string, object> dictionary, SnsSNSPostCheckResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // t_exec is the only field.
        ParseInt(dictionary, "t_exec", ref target.t_exec, ref stringBuilder);
        yield return null;
    }

    /// <summary>SnsSNSPostResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_SnsSNSPostResponse(Dictionary<string, object> dictionary, SnsSNSPostResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // auth_flg and t_success are ints.
        ParseInt(dictionary, "auth_flg", ref target.auth_flg, ref stringBuilder);
        ParseInt(dictionary, "t_success", ref target.t_success, ref stringBuilder);
        yield return null;
    }

    /// <summary>SnsSNSTweetCountResponse: the common part, then the reply's own fields.</summary>
    public static IEnumerator ParseClass_SnsSNSTweetCountResponse(Dictionary<string, object> dictionary, SnsSNSTweetCountResponse target)
    {
        StringBuilder stringBuilder = new StringBuilder();
        ParseClass_ServerWebResponse(dictionary, target, ref stringBuilder);
        yield return null;
        // t_cont is the only field, and the last key read in this file.
        ParseInt(dictionary, "t_cont", ref target.t_cont, ref stringBuilder);
        yield return null;
    }
}
